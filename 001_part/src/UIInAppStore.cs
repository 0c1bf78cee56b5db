/*
 * Runs an in-game purchase panel. Awake instantiates a store prefab under this object, finds its
 * widgets by child name, wires the button clicks and then hides the panel. Show does nothing until
 * the store manager reports it is initialised. When it runs, it subscribes to Unibiller purchase
 * events, remembers which scene object to notify and starts the ShowStore coroutine, which opens
 * the cash tab or the car-pack tab and animates the panel in while input is blocked. The cash tab
 * builds one row per consumable item from the number in its id, the car-pack tab fills five price
 * labels, and purchase buttons pass product ids to StoreManager. Purchase and restore events
 * update labels and message boxes, and OnButtonClose clears the list and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using Unibill;

[AddComponentMenu("UI Scripts/In App Store")]
public class UIInAppStore : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by the Instance getter through FindObjectOfType, then reused.
    /// </summary>
    private static UIInAppStore instance = null;

    /// <summary>
    /// Set true when ShowStore begins and false in OnButtonClose.
    /// </summary>
    public bool IsShow { get; private set; }

    /// <summary>
    /// The panel is built only when this is assigned; otherwise mStorePanelRoot stays null and Show
    /// never starts ShowStore.
    /// </summary>
    public GameObject prefabStore;

    /// <summary>
    /// Set by Show and sent a RefreshCash message after each completed purchase.
    /// </summary>
    private GameObject mGOSceneScript;
    private GameObject mStorePanelRoot;

    /// <summary>
    /// Holds the generated cash rows; its child count is what AddConsumableProductsToTable treats
    /// as "already built".
    /// </summary>
    private GameObject mGOUIGrid;
    private GameObject mGOLoadingLabel;

    private Transform mTRBtnsRoot;
    private Transform mTRBtnCash;
    private Transform mTRBtnCarPacks;

    private Transform mTRCategoryRoot;
    private Transform mTRCashRoot;
    private Transform mTRCarPacksRoot;

    private UIToggle mTogCash;
    private UIToggle mTogCarPacks;

    private Transform mTrFrame;
    private Transform mTrRootCashBar;
    private Transform mTrRootCashOuterBarFrame;
    private UISprite mSprCashOuterBarFrame;
    private Transform mTrRootBtns;
    private Transform mTrRootStoreMain;
    private UILabel mLbCash;

    /// <summary>
    /// Slots 0 to 4 correspond to classes A to E; Awake fills them and RefreshCarPacks writes their
    /// text.
    /// </summary>
    private UILabel[] mArrLbPriceCarPacks = new UILabel[5];

    /// <summary>
    /// Written by Show and read by ShowStore to choose the tab that opens first.
    /// </summary>
    private bool mShowCarPacksFirst = false;
    /// <summary>
    /// Keeps subscribe and unsubscribe balanced, so the static Unibiller events never get the same
    /// handler twice.
    /// </summary>
    private bool mIsHandlerAdded = false;

    // Use this for initialization
    void Awake()
    {
        IsShow = false;

        mIsHandlerAdded = false;

        // Every lookup below expects a child with that exact name in the prefab; each [0] index
        // needs at least one matching component.
        if (mStorePanelRoot == null && prefabStore != null)
        {
            mStorePanelRoot = NGUITools.AddChild(gameObject, prefabStore);

            mGOUIGrid = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "CashListGrid").gameObject;
            mGOLoadingLabel = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "Loading").gameObject;
            // The loading label stays hidden until a cash list starts being built.
            NGUITools.SetActive(mGOLoadingLabel, false);

            mTrRootStoreMain = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "RootInAppStore");

            mTrFrame = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "MainFrame");

            mTrRootCashBar = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "RootCashBar");
            // Passing true to GetComponentsInChildren includes inactive children, so widgets are
            // found even while parts of the prefab are disabled.
            mLbCash = MwUtil.FindChildRecursive(mTrRootCashBar, "LabelCash").GetComponentsInChildren<UILabel>(true)[0];

            mTrRootCashOuterBarFrame = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "RootCashOuterBarFrame");
            mSprCashOuterBarFrame = mTrRootCashOuterBarFrame.GetComponentsInChildren<UISprite>(true)[0];

            mTrRootBtns = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "RootBtns");

            mTRBtnCash = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "BtnCash");
            if (mTRBtnCash != null)
            {
                // The toggle is kept so ShowStore can mark this tab as selected without a click.
                mTogCash = mTRBtnCash.GetComponentsInChildren<UIToggle>(true)[0];
                EventDelegate.Add(mTRBtnCash.GetComponentsInChildren<UIButton>(true)[0].onClick, OnButtonCash);
            }

            mTRBtnCarPacks = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "BtnCarPacks");
            if (mTRBtnCarPacks != null)
            {
                mTogCarPacks = mTRBtnCarPacks.GetComponentsInChildren<UIToggle>(true)[0];
                EventDelegate.Add(mTRBtnCarPacks.GetComponentsInChildren<UIButton>(true)[0].onClick, OnButtonCarPacks);
            }

            mTRBtnsRoot = mTRBtnCash.parent;

            mTRCashRoot = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "CashRoot");

            mTRCarPacksRoot = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "CarPacksRoot");

            // The two arrays run in parallel. Index i pairs a class letter with its click handler
            // and its price-label slot, so "BtnClassC" gets OnBtnCarPackClassC and
            // mArrLbPriceCarPacks[2].
            string[] arrClass = { "A", "B", "C", "D", "E" };
            EventDelegate.Callback[] arrFuncBtnClasses = 
            {
                OnBtnCarPackClassA,
                OnBtnCarPackClassB,
                OnBtnCarPackClassC,
                OnBtnCarPackClassD,
                OnBtnCarPackClassE
            };

            for (int i = 0; i < arrClass.Length; ++i)
            {
                Transform trBtnRoot = MwUtil.FindChildRecursive(mTRCarPacksRoot, "BtnClass" + arrClass[i]);
                EventDelegate.Add(trBtnRoot.GetComponentsInChildren<UIButton>(true)[0].onClick, arrFuncBtnClasses[i]);
                mArrLbPriceCarPacks[i] = MwUtil.FindChildRecursive(trBtnRoot, "LabelPrice").GetComponentsInChildren<UILabel>(true)[0];
            }

            Transform trBtnRestore = MwUtil.FindChildRecursive(mTRCarPacksRoot, "BtnRestore");
            if (trBtnRestore != null)
            {
                EventDelegate.Add(trBtnRestore.GetComponentsInChildren<UIButton>(true)[0].onClick, OnButtonRestore);
            }

            mTRCategoryRoot = mTRCashRoot.parent;

            Transform trBtnClose = MwUtil.FindChildRecursive(mStorePanelRoot.transform, "BtnClose");
            if (trBtnClose != null)
            {
                EventDelegate.Add(trBtnClose.GetComponentsInChildren<UIButton>(true)[0].onClick, OnButtonClose);
            }

            // The panel stays inactive until ShowStore activates it.
            NGUITools.SetActive(mStorePanelRoot, false);
        }
    }
    void Start()
    {

    }
    /// <summary>
    /// Detaches this component from the static Unibiller events so they stop calling it once it is
    /// destroyed; nothing happens if it was never subscribed.
    /// </summary>
    void OnDestroy()
    {
        RemoveUnibillHandlers();
    }

    /// <summary>
    /// Works in two passes over the consumable items. The first pass finds the item whose id number
    /// is 1 and reads its cash amount as the base unit. The second pass builds a row for each item
    /// whose id contains digits. OnButtonClose destroys the rows, so reopening the store rebuilds
    /// them.
    /// </summary>
    void AddConsumableProductsToTable()
    {
        // 이미 리스트가 만들어져 있다면 lock
        // 실행중에 가격이 바뀌지는 않을 것이다.
        if (mGOUIGrid.transform.childCount > 0)
        {
            return;
        }

        NGUITools.SetActive(mTRCashRoot.gameObject, true);
        NGUITools.SetActive(mGOLoadingLabel, true);

        // When this is null, nothing is built and the loading label remains visible.
        PurchasableItem[] arrItems = Unibiller.AllConsumablePurchasableItems;

        if (arrItems != null)
        {
            MwUtil.DestroyAllChildren(mGOUIGrid.transform, false);

            UIGrid grid = mGOUIGrid.GetComponentsInChildren<UIGrid>(true)[0];
            UIScrollView panel = mStorePanelRoot.GetComponentsInChildren<UIScrollView>(true)[0];

            // Stays 0 when no item's number is 1, and a zero here suppresses every bonus label
            // later on.
            int iCashOne = 0;
            foreach (PurchasableItem iter in arrItems)
            {
                string strPrefixID = iter.Id;
                // Only the text after the last dot is scanned; with no dot, LastIndexOf gives -1
                // and the whole id is kept.
                strPrefixID = strPrefixID.Substring(strPrefixID.LastIndexOf(".") + 1);

                int iNum = 0;
                // Takes the first run of digits, so a suffix such as "pack20" gives 20.
                Match m = Regex.Match(strPrefixID, "[0-9]+");
                if (m.Success)
                {
                    if (int.TryParse(m.Value, out iNum))
                    {
                        if (iNum == 1)
                        {
                            iCashOne = StoreManager.GetCashByID(iter.Id);
                            break;
                        }
                    }
                }
            }

            foreach (PurchasableItem iter in arrItems)
            {
                GameObject goItem = null;

                string strPrefixID = iter.Id;
                strPrefixID = strPrefixID.Substring(strPrefixID.LastIndexOf(".") + 1);

                int iNum = 0;
                // Ids with no digits, or with digits too large for int, hit the continue branches
                // below and get no row.
                Match m = Regex.Match(strPrefixID, "[0-9]+");
                if (m.Success)
                {
                    if (int.TryParse(m.Value, out iNum))
                    {
                        // The number is zero-padded to six digits, so 20 becomes "MC_UNIT000020";
                        // names built this way sort alphabetically in numeric order.
                        strPrefixID = string.Format("MC_UNIT{0:D6}", iNum);

                        string strTexIconName = "icon_mc1";
                        // The icon is picked by unit count; any count not listed falls back to
                        // icon_mc1.
                        switch (iNum)
                        {
                            case 2: strTexIconName = "icon_mc2"; break;
                            case 5: strTexIconName = "icon_mc3"; break;
                            case 10: strTexIconName = "icon_mc4"; break;
                            case 20: strTexIconName = "icon_mc5"; break;
                            case 50: strTexIconName = "icon_mc6"; break;
                            case 100: strTexIconName = "icon_mc7"; break;
                            default: strTexIconName = "icon_mc1"; break;
                        }

                        // 리소스를 로드 (prefab)
                        goItem = NGUITools.AddChild(mGOUIGrid, Resources.Load("GUI/TableItems/StoreItem") as GameObject);
                        MwUtil.FindChildRecursive(goItem.transform, "ProductImage").GetComponentsInChildren<UITexture>(true)[0].mainTexture = Resources.Load("GUI/Images/" + strTexIconName, typeof(Texture2D)) as Texture2D;
                    }
                    else
                        continue;
                }
                else
                    continue;

                // Depth 5 draws the row above lower-depth widgets under the same panel.
                goItem.GetComponent<UIWidget>().depth = 5;
                goItem.name = strPrefixID;

                UIDragScrollView dsv = goItem.GetComponentsInChildren<UIDragScrollView>(true)[0];
                // Linking each row to the scroll view lets dragging a row scroll the list.
                dsv.scrollView = panel;

                int iCash = StoreManager.GetCashByID(iter.Id);
                // This is the amount the item would hold at the base rate, used as the reference
                // for the bonus label.
                int iCashOriginal = iNum * iCashOne;
                string strBonus = string.Empty;
                if (iCash != iCashOriginal && iCashOriginal != 0)
                {
                    string strPlus = "+";
                    // Integer division truncates the result. With a base of 100 and iNum 10, the
                    // reference is 1000; an actual amount of 1150 gives 150 * 100 / 1000 = 15,
                    // shown as "+15%".
                    int iPrecent = (iCash - iCashOriginal) * 100 / iCashOriginal;
                    strBonus = strPlus + iPrecent.ToString() + "%";
                }

                // N0 prints the amount with group separators and no decimals, following the
                // current culture.
                MwUtil.FindChildRecursive(goItem.transform, "ProductName").GetComponentsInChildren<UILabel>(true)[0].text = "MC " + iCash.ToString("N0");
                MwUtil.FindChildRecursive(goItem.transform, "ProductBonus").GetComponentsInChildren<UILabel>(true)[0].text = strBonus;

                string strPriceText = string.Empty;
                if (iter.PurchaseType == PurchaseType.Consumable)
                {
                    // 구매 가능 상태로 변경
                    strPriceText = iter.localizedPriceString;
                }

                Transform trBtnBuy = MwUtil.FindChildRecursive(goItem.transform, "BtnBuy");
                MwUtil.FindChildRecursive(trBtnBuy, "Label").GetComponentsInChildren<UILabel>(true)[0].text = strPriceText;

                // The item id travels as the listener parameter, so OnItemClick can serve every
                // row and read back which item was tapped.
                UIEventListener.Get(trBtnBuy.gameObject).onClick = OnItemClick;
                UIEventListener.Get(trBtnBuy.gameObject).parameter = iter.Id;
            }
            // Both calls run once, after all rows exist, so the grid lays out the new children and
            // the scroll view starts from the top.
            panel.ResetPosition();
            grid.Reposition();
            NGUITools.SetActive(mGOLoadingLabel, false);
        }
    }

    // Called on Unibiller's purchase event to refresh the cash label
    // and the car pack prices.
    void UniPurchaseComplete()
    {
        // DontRequireReceiver allows the caller to lack a RefreshCash method without an error.
        if (mGOSceneScript != null)
        {
            mGOSceneScript.SendMessage("RefreshCash", SendMessageOptions.DontRequireReceiver);
        }

        // Both the cash label and the car-pack labels are refreshed whatever was bought, so an
        // owned pack switches to the owned text.
        RefreshMC();
        RefreshCarPacks();

        // Closes the waiting box opened when the purchase began, before the completion box is
        // shown.
        UIMessageBox.Hide();
        UIMessageBox.Show(Localization.Get("MSG_PURCHASE_COMPLETE_TITLE"), Localization.Get("MSG_PURCHASE_COMPLETE_BODY"), Localization.Get("MSG_OK"), (bool response) => { });
    }

    /// <summary>
    /// Called from Show; the flag makes a second call a no-op.
    /// </summary>
    void AddUnibillHandlers()
    {
        if (mIsHandlerAdded)
        {
            return;
        }

        mIsHandlerAdded = true;

        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
    }
    /// <summary>
    /// Called on close and on destroy; the flag keeps it from removing handlers that were never
    /// added.
    /// </summary>
    void RemoveUnibillHandlers()
    {
        if (!mIsHandlerAdded)
        {
            return;
        }

        mIsHandlerAdded = false;

        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
        Unibiller.onTransactionsRestored -= onTransactionsRestored;
    }

    /// <summary>
    /// Ignores the event's details and runs the shared completion routine.
    /// </summary>
    void onPurchased(PurchaseEvent e)
    {
        UniPurchaseComplete();
    }

    /// <summary>
    /// Only dismisses the waiting box; no message is shown on failure.
    /// </summary>
    void onFailed(PurchaseFailedEvent e)
    {
        UIMessageBox.Hide();
    }

    /// <summary>
    /// Both outcomes close the waiting box opened by OnButtonRestore; only a failure shows an
    /// error.
    /// </summary>
    void onTransactionsRestored(bool success)
    {
        UIMessageBox.Hide();

        if (success)
        {
        }
        else
        {
            UIMessageBox.Show(Localization.Get("MSG_ERROR_TITLE"), Localization.Get("MSG_RESTORE_PURCHASES_FAILED"), Localization.Get("MSG_OK"), (bool response) => { });
        }
    }

    public void AddTStoreHandlers()
    {

    }

    /// <summary>
    /// Reads back the id stored in AddConsumableProductsToTable. The waiting box stays open until a
    /// purchase event hides it.
    /// </summary>
    void OnItemClick(GameObject go)
    {
        UIEventListener tmpEvt = UIEventListener.Get(go);
        string strID = (string)tmpEvt.parameter;

        // We can make a purchase through unibill like so:
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.BeginPurchase(strID);
    }

    /// <summary>
    /// Waits one second, then replaces any open message box with the store error message.
    /// </summary>
    IEnumerator ShowError()
    {
        yield return new WaitForSeconds(1.0f);

        UIMessageBox.Hide();
        UIMessageBox.Show(Localization.Get("MSG_ERROR_TITLE"), Localization.Get("MSG_STORE_ERROR_BODY"), "OK", (bool response) => { });
    }

    /// <summary>
    /// Uses N0 formatting, so 12500 shows with a group separator, such as "12,500" in an English
    /// culture.
    /// </summary>
    void RefreshMC()
    {
        mLbCash.text = SaveData.Instance.Cash.ToString("N0");
    }

    /// <summary>
    /// Returns silently when the store manager is not initialised, leaving handlers and panel
    /// untouched. Before the animation starts, every button under this object is reset to Normal,
    /// so no hover or press colour carries over from the last visit.
    /// </summary>
    public void Show(GameObject goSceneScript, bool bCarPacks = false)
    {
        if (!StoreManager.Instance.Initialised)
        {
            return;
        }
        if (!mIsHandlerAdded)
        {
            AddUnibillHandlers();
        }

        mShowCarPacksFirst = bCarPacks;
        mGOSceneScript = goSceneScript;
        RefreshMC();

        // 색 초기화
        UIButton[] arrBtns = GetComponentsInChildren<UIButton>(true);
        foreach (UIButton btn in arrBtns)
        {
            btn.SetState(UIButtonColor.State.Normal, true);
        }

        if (mStorePanelRoot != null)
        {
            // Started by name, so StopCoroutine with the same string can stop it.
            StartCoroutine("ShowStore");
        }
    }

    /// <summary>
    /// Timeline: at 0s the frame fades in; at 0.2s the cash bar frame widens as its right anchor
    /// goes from 0 to 1; at 0.5s the cash bar, tab buttons and main area slide to local zero and
    /// fade in; input is unblocked at 0.8s while those tweens run until about 1.0s.
    /// </summary>
    IEnumerator ShowStore()
    {
        IsShow = true;

        BlockInput.Enable();

        NGUITools.SetActive(mStorePanelRoot, true);

        if (!mShowCarPacksFirst)
        {
            // Setting the toggle updates the tab visuals only, so the handler is called directly
            // to fill the tab's content.
            mTogCash.value = true;
            OnButtonCash();
        }
        else
        {
            mTogCarPacks.value = true;
            OnButtonCarPacks();
        }

        Vector3 cashBarPos = mTrRootCashBar.localPosition;
        // The cash bar starts 80 units above its rest position and slides down to local zero
        // below.
        cashBarPos.y = 80.0f;
        mTrRootCashBar.localPosition = cashBarPos;

        mSprCashOuterBarFrame.rightAnchor.relative = 0.0f;

        // The frame's authored alpha is read before zeroing it, so the fade ends at that value
        // rather than at 1.
        float tarFrameAlpha = mTrFrame.GetComponent<UISprite>().alpha;
        mTrFrame.GetComponent<UISprite>().alpha = 0.0f;
        mTrRootCashBar.GetComponent<UIWidget>().alpha = 0.0f;

        Vector3 btnsPos = mTrRootBtns.localPosition;
        // Starts one twenty-fourth of the screen width to the right and slides back to zero.
        btnsPos.x = UITools.ScreenWidth / 24.0f;
        mTrRootBtns.localPosition = btnsPos;

        mTrRootBtns.GetComponent<UIWidget>().alpha = 0.0f;

        Vector3 storePos = mTrRootStoreMain.localPosition;
        storePos.x = UITools.ScreenWidth / 24.0f;
        mTrRootStoreMain.localPosition = storePos;

        mTrRootStoreMain.GetComponent<UIWidget>().alpha = 0.0f;

        // Stopping first cancels any tween still running from a previous opening, so tweens on the
        // same object don't stack.
        iTween.Stop(mTrFrame.gameObject);
        iTween.ValueTo(mTrFrame.gameObject,
            iTween.Hash(
            "from", 0.0f,
            "to", tarFrameAlpha,
            "time", 0.5f,
            "onupdate", (System.Action<float>)((x) =>
            {
                mTrFrame.GetComponent<UISprite>().alpha = x;
            }),
            "easetype", iTween.EaseType.easeOutQuint
            )
        );

        yield return new WaitForSeconds(0.2f);

        iTween.Stop(mTrRootCashOuterBarFrame.gameObject);
        iTween.ValueTo(mTrRootCashOuterBarFrame.gameObject,
            iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.5f,
            "onupdate", (System.Action<float>)((x) =>
            {
                mSprCashOuterBarFrame.rightAnchor.relative = x;
            }),
            "easetype", iTween.EaseType.easeOutQuint
            )
        );

        yield return new WaitForSeconds(0.3f);

        iTween.Stop(mTrRootCashBar.gameObject);

        iTween.MoveTo(mTrRootCashBar.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(mTrRootCashBar.gameObject,
            iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.5f,
            "onupdate", (System.Action<float>)((x) =>
            {
                mTrRootCashBar.GetComponent<UIWidget>().alpha = x;
            }),
            "easetype", iTween.EaseType.linear
            )
        );

        iTween.Stop(mTrRootBtns.gameObject);

        iTween.MoveTo(mTrRootBtns.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(mTrRootBtns.gameObject,
            iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.5f,
            "onupdate", (System.Action<float>)((x) =>
            {
                mTrRootBtns.GetComponent<UIWidget>().alpha = x;
            }),
            "easetype", iTween.EaseType.easeOutQuint
            )
        );

        iTween.Stop(mTrRootStoreMain.gameObject);

        iTween.MoveTo(mTrRootStoreMain.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint));
        iTween.ValueTo(mTrRootStoreMain.gameObject,
            iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.5f,
            "onupdate", (System.Action<float>)((x) =>
            {
                mTrRootStoreMain.GetComponent<UIWidget>().alpha = x;
            }),
            "easetype", iTween.EaseType.easeOutQuint
            )
        );

        yield return new WaitForSeconds(0.3f);

        BlockInput.Disable();
    }

    /// <summary>
    /// Destroying the rows makes the next cash tab rebuild with current prices, and unsubscribing
    /// stops the closed store from reacting to purchase events.
    /// </summary>
    public void OnButtonClose()
    {
        IsShow = false;

        RemoveUnibillHandlers();

        MwUtil.DestroyAllChildren(mGOUIGrid.transform, false);
        NGUITools.SetActive(mGOLoadingLabel, false);

        NGUITools.SetActive(mStorePanelRoot, false);
    }

    void OnButtonCash()
    {
        AddConsumableProductsToTable();
    }

    /// <summary>
    /// Maps the id suffixes "classa" to "classe" onto label slots 0 to 4 and their car classes;
    /// other suffixes are skipped. An owned class shows the localized owned text, and any other
    /// class shows the store price.
    /// </summary>
    void RefreshCarPacks()
    {
        PurchasableItem[] arrItems = Unibiller.AllNonConsumablePurchasableItems;
        if (arrItems != null)
        {
            foreach (PurchasableItem iterItem in arrItems)
            {
                string strName = iterItem.Id;
                strName = strName.Substring(strName.LastIndexOf(".") + 1);

                // 클래스에 따른 배열인덱스, 클래스
                int idxClass = 0;
                CarChasisInfo.CAR_CLASS eCAR_CLASS = CarChasisInfo.CAR_CLASS.NONE;
                if (strName == "classa")
                {
                    idxClass = 0;
                    eCAR_CLASS = CarChasisInfo.CAR_CLASS.A;
                }
                else if (strName == "classb")
                {
                    idxClass = 1;
                    eCAR_CLASS = CarChasisInfo.CAR_CLASS.B;
                }
                else if (strName == "classc")
                {
                    idxClass = 2;
                    eCAR_CLASS = CarChasisInfo.CAR_CLASS.C;
                }
                else if (strName == "classd")
                {
                    idxClass = 3;
                    eCAR_CLASS = CarChasisInfo.CAR_CLASS.D;
                }
                else if (strName == "classe")
                {
                    idxClass = 4;
                    eCAR_CLASS = CarChasisInfo.CAR_CLASS.E;
                }
                else
                {
                    continue;
                }

                if (!SaveData.Instance.IsOwnedCarPack(eCAR_CLASS))
                {
                    mArrLbPriceCarPacks[idxClass].text = iterItem.localizedPriceString;
                }
                else
                {
                    mArrLbPriceCarPacks[idxClass].text = Localization.Get("LB_OWNED");
                }
            }
        }
    }
    void OnButtonCarPacks()
    {
        RefreshCarPacks();
    }

    /// <summary>
    /// Ignores the click when the class is already owned. Otherwise it shows the waiting box and
    /// starts a purchase whose id ends with the suffix that RefreshCarPacks matches. The other
    /// class handlers below follow the same steps.
    /// </summary>
    void OnBtnCarPackClassA()
    {
        CarChasisInfo.CAR_CLASS eCAR_CLASS = CarChasisInfo.CAR_CLASS.A;
        if (SaveData.Instance.IsOwnedCarPack(eCAR_CLASS))
        {
            return;
        }

        // We can make a purchase through unibill like so:
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classa");
    }

    void OnBtnCarPackClassB()
    {
        CarChasisInfo.CAR_CLASS eCAR_CLASS = CarChasisInfo.CAR_CLASS.B;
        if (SaveData.Instance.IsOwnedCarPack(eCAR_CLASS))
        {
            return;
        }

        // We can make a purchase through unibill like so:
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classb");
    }

    void OnBtnCarPackClassC()
    {
        CarChasisInfo.CAR_CLASS eCAR_CLASS = CarChasisInfo.CAR_CLASS.C;
        if (SaveData.Instance.IsOwnedCarPack(eCAR_CLASS))
        {
            return;
        }

        // We can make a purchase through unibill like so:
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classc");
    }

    void OnBtnCarPackClassD()
    {
        CarChasisInfo.CAR_CLASS eCAR_CLASS = CarChasisInfo.CAR_CLASS.D;
        if (SaveData.Instance.IsOwnedCarPack(eCAR_CLASS))
        {
            return;
        }

        // We can make a purchase through unibill like so:
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classd");
    }
    void OnBtnCarPackClassE()
    {
        CarChasisInfo.CAR_CLASS eCAR_CLASS = CarChasisInfo.CAR_CLASS.E;
        if (SaveData.Instance.IsOwnedCarPack(eCAR_CLASS))
        {
            return;
        }

        // We can make a purchase through unibill like so:
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classe");
    }

    /// <summary>
    /// The waiting box is closed by onTransactionsRestored when the restore finishes.
    /// </summary>
    void OnButtonRestore()
    {
        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (bool response) => { });
        StoreManager.Instance.RestorePurchases();
    }

    /// <summary>
    /// When no UIInAppStore exists, logs a message and returns null, and the lookup is tried again
    /// on the next access.
    /// </summary>
    public static UIInAppStore Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(UIInAppStore)) as UIInAppStore;              
                
                if (null == instance)
                {
                    Debug.Log("Failed to get UIInAppStore.Instance");
                }
            }

            return instance;
        }
    }
}
