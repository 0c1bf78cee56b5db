/*
 * Each frame turns the directional light's forward into camera space, flips it, scales it by
 * fakeHeight and writes it to the shared material's _SpecOffset.
 */
using UnityEngine;

[RequireComponent( typeof( Renderer ) )]
public class FakeSpecLoc : MonoBehaviour {
	
	public Light		dirLight;
	
	private Transform	cameraTransform;
	
	public float		fakeHeight = 20f;

	// Use this for initialization
	void Start () {
	
		cameraTransform = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3		lightDir = cameraTransform.InverseTransformDirection( dirLight.transform.forward );
		lightDir = -lightDir * fakeHeight;
		
		renderer.sharedMaterial.SetVector( "_SpecOffset", lightDir );
	}
}
