/*
 * Holds one on-screen message: its text, a slot index taken from UIMessageManager when
 * constructed, its display duration, the time left and a phase state. Wait2, Begin and Erase set
 * the state directly, and DecreaseRemainTime, given elapsed time, advances the countdown and
 * recomputes the state.
 */
using UnityEngine;

public class MessageDesc
{
	public MessageDesc()
	{
		Index = UIMessageManager.Instance.GetLastFreeIndex();
		Message = string.Empty;
		TimeToShow = RemainTimeToShow = 3.0f;
		State = STATE.WAIT;		
	}
	
	public MessageDesc(string message, float timeToShow)
	{
		Index = UIMessageManager.Instance.GetLastFreeIndex();
		Message = message;
		RemainTimeToShow = TimeToShow = timeToShow;
		State = STATE.WAIT;
	}
		
	public int Index
	{
		get;
		private set;
	}
	
	public string Message
	{
		get;
		private set;
	}

	public float TimeToShow
	{
		get;
		private set;
	}
	
	public float RemainTimeToShow
	{
		get;
		private set;
	}

	public enum STATE
	{
		WAIT,//보여줄 시간을 재지 않는 상태
		WAIT2, // Wait 상태를 유지
		SLIDE_ADD,
		SHOW,
		WAIT_ERASE,
		SLIDE_ERASE
	};
	
	public STATE State;
	
	public void Wait2()
	{
		State = STATE.WAIT2;
	}
	
	public void Erase()
	{
		State = STATE.SLIDE_ERASE;
	}
	
	public void Begin()
	{
		State = STATE.SLIDE_ADD;
	}
	
	public void ChangeContent(string message, float timeToShow)
	{
		Message = message;
		RemainTimeToShow = TimeToShow = timeToShow;
	}
		
	/// <summary>
	/// Time counts down only in SLIDE_ADD, SHOW and WAIT_ERASE, so a new message must leave WAIT,
	/// for example through Begin, before it counts. The state is then SLIDE_ADD while elapsed time
	/// is under SLIDE_TIME_TO_ADD, SHOW while time remains, and WAIT_ERASE at zero or below.
	/// </summary>
	public float DecreaseRemainTime(float deltaTime)
	{
		if (State != STATE.WAIT && 
			State != STATE.WAIT2 &&
			State != STATE.SLIDE_ERASE)
		{
			RemainTimeToShow -= deltaTime;
			
			float passedTime = TimeToShow - RemainTimeToShow;
			if (passedTime < UIMessageManager.SLIDE_TIME_TO_ADD)
			{
				State = STATE.SLIDE_ADD;
			}
			else if (passedTime >= UIMessageManager.SLIDE_TIME_TO_ADD && RemainTimeToShow > 0.0f)
			{
				State = STATE.SHOW;
			}
			else if (RemainTimeToShow <= 0.0f)
			{
				State = STATE.WAIT_ERASE;
			}
		}
		
		return RemainTimeToShow;
	}
		
	public override string ToString()
	{
		return "ID : " + Index + ", MSG : " + Message + ", STATE : " + State + ", TIME : " + RemainTimeToShow;
	}
}
