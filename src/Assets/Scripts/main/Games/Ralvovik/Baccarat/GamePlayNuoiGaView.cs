/*
 * Runs a slot-style game screen: it wires buttons, builds gem images across column objects, sends
 * requests as Gate notifications and is called back through its Hand* methods. A spin goes
 * OnClickStart (chip value, chosen slot numbers, currency), then StartRotate (server gem values,
 * column animation), then the HandFinish coroutine (award lines lit through sosanh_kq, winnings
 * shown, spin button re-armed). The shared fields currency, countFreePlay, countCoffer, dangQuay
 * and tuQuay decide whether currency or chip changes are refused and whether the next spin starts
 * by itself. HandViewUpdateGame must supply the betting lists before chips or a currency switch
 * can work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;
public class GamePlayNuoiGaView : MonoBehaviour {

	public Text txtRoomName;
	public Text txtMyMoney, txtBonusMoney, txtTotalBet,
	txtMoneyWin,txtMoneyWinMove,txtMoneyChicken;

	/// <summary>
	/// Each slot's GameObject name is parsed as a number by the even/odd selectors and GetSlostBet,
	/// so names must be numeric and fit in a byte.
	/// </summary>
	public List<NuoiGaSlostInfor> lstNuoiGaSlost;

	public Button btnChonLe, btnChonChan, btnChonTatCa,
		btnHuy, btnTuQuay, btnQuay, btnHuongDan,
		btnMaDuThuong, btnChangeCurrency;

	public GameObject bangHuongDan, bangMaDuThuong;
	public GameObject center;
	public PlayerViewXocDia playerView;

	#region GemMathods

	/// <summary>
	/// Gem i is parented to column i % numColumns, and each column's GemColumn is started in
	/// StartRotate.
	/// </summary>
	public GameObject[] cac_cot_gem;
	/// <summary>
	/// Indexed by line - 1; each entry needs children named "Image" and "Line".
	/// </summary>
	public GameObject[] winLines;
	/// <summary>
	/// Sprites come in pairs per gem type: even index normal, next odd index highlighted; server
	/// type 3 uses sprites 4 and 5.
	/// </summary>
	public Sprite[] sprt_gems;
	public IList<Gem> lst_gems = null;
	/// <summary>
	/// Row line - 1 lists the five lst_gems indices lit for that line, giving 20 lines; every entry
	/// is 0 to 14, so only the first three rows of gems (i / 5 &lt; 3) take part.
	/// </summary>
	private int[][] sosanh_kq = new int[][]{
		new int[]{5,6,7,8,9}
		,new int[]{0,1,2,3,4}
		,new int[]{10,11,12,13,14}
		,new int[]{2,5,6,8,9}
		,new int[]{5,6,8,9,12}
		,new int[]{0,1,3,4,7}
		,new int[]{7,10,11,13,14}
		,new int[]{0,2,4,11,13}
		,new int[]{1,3,10,12,14}
		,new int[]{1,3,5,9,12}
		,new int[]{2,6,8,10,14}
		,new int[]{0,4,6,8,12}
		,new int[]{3,5,7,9,11}
		,new int[]{1,5,7,9,13}
		,new int[]{6,7,8,10,14}
		,new int[]{0,4,6,7,8}
		,new int[]{5,9,11,12,13}
		,new int[]{1,2,3,5,9}
		,new int[]{3,4,7,10,11}
		,new int[]{0,1,7,13,14}
	};

	/// <summary>
	/// Gems created by initDefaultGems; 230 over 5 columns gives 46 per column.
	/// </summary>
	int numGems = 230;
	public List<WinSlostchip> lstWinSlostChip;

	int numColumns = 5, numGemTypes = 7;
	private List<int> lstPotWin = new List<int>();

	#endregion

	public List<Image> lstImgCurrency = new List<Image>();

	/// <summary>
	/// Set by HandReceiveBet and multiplied by the award ratio for MONEY awards.
	/// </summary>
	long betting;
	int line_vua_chon = 1;

	/// <summary>
	/// Raised by FREE_PLAY awards and lowered once per spin in ResetGame; while above zero,
	/// currency and chip changes are refused.
	/// </summary>
	int countFreePlay = 0;
	/// <summary>
	/// Raised by LUCKY_COFFER awards and lowered once per coffer result in HandOpentCoffer; zero
	/// means no box window is needed.
	/// </summary>
	public int countCoffer = 0;
	public long timeCoffer = 0;
	[HideInInspector]
	public List<HopQua> lstCoffer;

	/// <summary>
	/// Assigned in Start, not Awake.
	/// </summary>
	public static GamePlayNuoiGaView instance = null;
	public GameObject msgMessage;

	public List<ChipInfor> lstSlostChip;
	/// <summary>
	/// Either "IP" or "XU"; compared by string and sent with each spin request.
	/// </summary>
	private string currency = "IP";
	/// <summary>
	/// Dereferenced by OnClickStart and the free-play branch of PlayerSelectChip, so a chip must be
	/// chosen first.
	/// </summary>
	private ChipInfor currentChip;

    #region khu vuc chat
    private GameObject ui_chat;
	public Text singleChat;
	public Button btnChat;
    #endregion khu vuc chat

	public Transform gridChip;

	public List<GameObject> lstPrfChip;

	/// <summary>
	/// One jar amount per currency; ShowJar displays the one matching currency.
	/// </summary>
	public long jars;
	public long jarsXu;
	private long[] bettingXu;
	private long[] bettingIP;
	/// <summary>
	/// Holds a reference to bettingIP or bettingXu, not a copy, chosen by currency.
	/// </summary>
	private long[] currentBettingList;
	/// <summary>
	/// One-based line numbers lit or cleared by ShowResult.
	/// </summary>
	public int[] lines;
    #region awake and unity

    protected virtual void Awake() {
        Utility.ChangeFrontInObject(gameObject);

        // The mediator id 4u must match the one removed in OnDestroy.
        MVC.entrance.gate.Gate.instance.registerMediator(new GamePlayNuoiGaMediator(this, 4u));
		ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
		txtRoomName.text=Singleton<GameManager>.Instance.room.Id.ToString();
        Gate.instance.sendNotification((uint)ENotifyProxy.SHOW_CHICKEN_RECHARGE);
		// A 1920x1080 screen gives 1.78, above 1.55, so the center panel is shrunk to 85%.
		float screenRate = ((float)Screen.width)/((float)Screen.height);
        if(screenRate>1.55f){
            center.transform.localScale=new Vector3(0.85f,0.85f,0.85f);
        }
	}
	
	void Start () {
		
        UIManager.Instance.closeWaitting();
        instance = this;
		btnChonLe.onClick.AddListener (delegate {
			OnclickSelectLe();
		});

		btnChonChan.onClick.AddListener (delegate {
			OnclickSelectChan();
		});

		btnChonTatCa.onClick.AddListener (delegate {
			OnClickSlectAll(true);
		});

		btnHuy.onClick.AddListener (delegate {
			OnClickSlectAll(false);
		});

		btnTuQuay.onClick.AddListener (delegate {
			AutoRotate();
		});

		btnQuay.onClick.AddListener (delegate {
			OnClickStart();
		});

		btnMaDuThuong.onClick.AddListener (delegate {
			OnClickGetCode();
		});

		btnChat.onClick.AddListener (delegate {
			OnShowChat();
		});

		btnChangeCurrency.onClick.AddListener (delegate {
			CheckCurrencies();
		});

		CreatChatUI();

		// lst_gems must exist before initDefaultGems reads its Count.
		lst_gems=new List<Gem>();
		initDefaultGems ();

		// Every slot starts selected.
		OnClickSlectAll (true);
		UpdateUser ();

	}

	public virtual void Update () {
        // Sent every frame, not once.
        Gate.instance.sendNotification((uint)ENotifyProxy.CONFIRMED_PLAYER);
        if (Input.GetKeyDown(KeyCode.Escape)){
				// Confirming this eQuit dialog reaches OnDialogConfirm, which sends QUIT_ROOM.
				UIManager.Instance.ShowConfirm(eDialogSureType.eQuit,"Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
		}
	}

	#endregion

	IPlayer currentPlayer {
		get{
			return playerView.player;
		}
	}

	void OnClickGetCode(){
		Gate.instance.sendNotification((uint)ENotifyProxy.SHOW_LIST_CODE);
	}

	public void OnClickSlectAll(bool active){

		foreach (NuoiGaSlostInfor info in lstNuoiGaSlost) {
			info.Select (active);
		}
	}

	public void OnclickSelectChan(){

		// A slot named "4" is selected and "7" cleared; a non-numeric name makes int.Parse throw.
		foreach (NuoiGaSlostInfor info in lstNuoiGaSlost) {
            if(int.Parse(info.name)%2==0)
            {
                info.Select (true);
            }
            else
            {
                info.Select (false);
            }
		}
	}

	public void OnclickSelectLe(){
		
		foreach (NuoiGaSlostInfor info in lstNuoiGaSlost) {
            if(int.Parse(info.name)%2!=0)
            {
                info.Select (true);
            }
            else
            {
                info.Select (false);
            }
		}
	}

	#region method
	public void HandViewUpdateGame(UpdateGameNuoiGaModel model){
		lstSlostChip.Clear ();
		// Both lists are kept so CheckCurrencies can switch without a new update.
		bettingIP = model.bettingValues.IP;
		bettingXu = model.bettingValues.XU;
		if (currency.Equals ("IP")) {
			currentBettingList = bettingIP;
		} else {
			currentBettingList = bettingXu;	
		}
        for (int i = 0; i < model.itemsInfo.Length; i++) {
            // Each incoming item updates the WinSlostchip whose id matches it.
            WinSlostchip result=lstWinSlostChip.Find(s=>s.id==model.itemsInfo[i].id);
            if(result.id==model.itemsInfo[i].id)
            {
                result.Settex(model.itemsInfo[i]);
            }
        }
		ShowListBettting ();
	}

	public void ShowListBettting(){
		
		// Destroy takes effect at the end of the frame, so old chips still exist while the new
		// ones are added.
		for(int i=gridChip.transform.childCount-1;i>=0;i--)
		{
			GameObject destroygameobject = gridChip.transform.GetChild(i).gameObject;
			Destroy(destroygameobject);
		}
		lstSlostChip.Clear ();
		for (int i = 0; i < currentBettingList.Length; i++) {
			// Prefabs cycle by index: the seventh value (i = 6) uses prefab 1.
			GameObject _prefeb = Instantiate (lstPrfChip[i%5]);
			_prefeb.transform.SetParent (gridChip);
			_prefeb.transform.localScale = Vector3.one;
			_prefeb.transform.localPosition = new Vector3 (1f, 1f, 0);
			_prefeb.GetComponentInChildren<ChipInfor>().SetMoney (currentBettingList[i]);
			lstSlostChip.Add (_prefeb.GetComponentInChildren<ChipInfor>());
		}
		// Selects the first chip by default; an empty betting list throws here.
		lstSlostChip [0].OnClick ();
	}

	public IEnumerator HandOpentCoffer (OpentCofferModel model){

		// Each coffer takes the first result with its id, and countCoffer drops once per coffer
		// matched.
		foreach (HopQua hop in lstCoffer) {
			for (int i = 0; i < model.results.Length; i++) {
				if (hop.id == model.results [i].id) {
					if (model.summary.moneyExchange>0){
						Utility.ShowDebugLog (model.summary.moneyExchange + " Money");
					}
					if (model.summary.lotteryCodes!=null){
						hop.Show (model.results [i],model.summary.lotteryCodes.Count);
						Utility.ShowDebugLog (model.summary.lotteryCodes.Count + " lottery");
					}else{
						hop.Show (model.results [i],0);
					}
					countCoffer--;
					break;
				}
			}
		}
		// Only once every awarded coffer is opened: after 3 seconds it handles a pending exit,
		// closes the box window and, if tuQuay is set, starts another spin 2 seconds later unless
		// one is already running.
		if (countCoffer <= 0) {
			yield return new WaitForSeconds (3);
			if (Singleton<GameManager>.Instance.isRegisOut) {
				Singleton<GameManager>.Instance.isRegisOut = false;
                Gate.instance.sendNotification((uint)ENotifyProxy.QUIT_ROOM);
			}
			UIManager.Instance.closeWindow ("ui_dap_hop", true);
			if (tuQuay) {
				yield return new WaitForSeconds(2);
				if (!dangQuay) {
					OnClickStart();
				}
			}
		}
	}

	private void CheckCurrencies(){
		// Refused while spinning or while free spins remain, since both depend on the current
		// currency and chip.
		if (!dangQuay) {
			if (countFreePlay <= 0) {
				if (currency.Equals ("IP")) {
					currency = "XU";
					currentBettingList = bettingXu;
					ShowListBettting ();
					btnChangeCurrency.transform.FindChild ("Image").gameObject.SetActive (true);
					txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.xu);
					// XU hides each currency image and shows its child "Image"; IP reverses this.
					foreach (Image img in lstImgCurrency) {
						img.GetComponent<Image> ().enabled = false;
						img.transform.FindChild ("Image").gameObject.SetActive (true);
					}
				} else if (currency.Equals ("XU")) {
					currency = "IP";
					currentBettingList = bettingIP;
					ShowListBettting ();
					btnChangeCurrency.transform.FindChild ("Image").gameObject.SetActive (false);
					txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.money);
					foreach (Image img in lstImgCurrency) {
						img.GetComponent<Image> ().enabled = true;
						img.transform.FindChild ("Image").gameObject.SetActive (false);
					}
				}
				ShowJar ();
			} else {
				UIManager.Instance.ShowWarning ("Không thể thay đổi khi có lượt quay miễn phí!");
			}
		} else {
			UIManager.Instance.ShowWarning ("Không thể thay đổi khi đang quay!");
		}

		
	}

	public void ShowJar(){
		if (currency.Equals ("IP")) {
			txtMoneyChicken.text = Utility.Convert.Chip (jars);
		} else {
			txtMoneyChicken.text = Utility.Convert.Chip (jarsXu);
		}
	}

	public void HandUpdateChicken(Hashtable _jars){
		// A missing key keeps the previous amount; values go through ToString so numbers or
		// numeric strings both parse.
		if (_jars.ContainsKey("IP")) {
			jars = long.Parse(_jars["IP"].ToString());
		}
		if (_jars.ContainsKey("XU")) {
			jarsXu  = long.Parse(_jars["XU"].ToString());
		}
		ShowJar ();
	}

	public void OnClickStart(){
		Utility.ShowDebugLog("value betting " + GetSlostBet());
		// Only sends the request; the reels move when StartRotate is called back.
		Gate.instance.sendNotification ((uint)ENotifyProxy.CONFIRMED,new object[] { currentChip.chipValue , GetSlostBet(), currency });
	}

	public List<byte> GetSlostBet(){
		List<byte> lstData = new List<byte> ();
		foreach (NuoiGaSlostInfor infor in lstNuoiGaSlost) {
			// Active slots in list order; byte.Parse limits names to 0 to 255.
			if (infor.isActive) {
				lstData.Add (byte.Parse (infor.name) );
			}
		}
		return lstData;
	}

	public void PlayerSelectChip(long chipValue){
		if (countFreePlay <= 0) {
			// With duplicate values every match is highlighted and currentChip ends as the last
			// one.
			foreach (ChipInfor chip in lstSlostChip) {
				if (chip.chipValue == chipValue) {
					currentChip = chip;
					chip.SelectedChip (true);
				} else {
					chip.SelectedChip (false);
				}
			}
		} else {
			UIManager.Instance.ShowWarning ("Không thể thay đổi mức cược khi có lượt quay miên phí!");
			// During free spins the highlight is put back on the previous chip.
			foreach (ChipInfor chip in lstSlostChip) {
				chip.SelectedChip (false);
			}
			currentChip.SelectedChip (true);
		}
	}

	public void ResetGame(){
        txtMoneyWin.text = "0"; 
        countCoffer=0;
		// Runs at the start of each spin, so three free spins are used up after three spins.
		if (countFreePlay>0){
			countFreePlay--;
		} 
		
	}

	public void StartRotate(List<int> gems){
		ResetGame ();
		dangQuay=true;
		btnQuay.enabled = false;
		btnQuay.GetComponentInChildren<Text> ().text = "Đang quay...";
		initGems (gems);
		Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.VONGQUAY);
		// Clears all 20 lines before new gems are shown.
		for (int j = 1; j <= 20; j++) {
			DaToaSangTheoTungKetQua (j, false, false);
		}
		for (int i = 0; i < cac_cot_gem.Length; i++) {
			cac_cot_gem [i].GetComponent<GemColumn> ().index = i;
			// Durations are 7, 7.5, 8, 8.5 and 9 seconds, so columns stop left to right.
			cac_cot_gem [i].GetComponent<GemColumn> ().Quay (this, 7f + 0.5f*i);
		}
	}

	public IEnumerator HandFinish(ItemsInforModel model){
		Singleton<AudioManager>.Instance.StopSound ();
		Singleton<AudioManager>.Instance.ResetConfig (Time.timeScale);

		yield return new WaitForSeconds (6f);
		for(int i=0;i<model.awards.Length;i++)
		{
			yield return new WaitForSeconds (0.8f);
			Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.NUOIGA_ROW);
			// Each award lights its line for 0.8 seconds, fires its award effect, then clears it.
			DaToaSangTheoTungKetQua (model.awards[i].pot, true, false);
			// Passing the code count lets a LOTTERY award tell codes left from codes used up.
			if (model.lotteryCodes != null) {
				HandlAwadsFinish (model.awards[i].ratio, model.awards[i].awardType, model.lotteryCodes.Length);
			} else {
				HandlAwadsFinish (model.awards[i].ratio, model.awards[i].awardType);
			}
			yield return new WaitForSeconds (0.8f);
			if (i<model.awards.Length){
				DaToaSangTheoTungKetQua (model.awards[i].pot, false, false);
			}
		}
		yield return new WaitForSeconds (1f);

		txtMoneyWin.text=Utility.Convert.ChipToK(model.player.moneyExchange);
        foreach (AwadsModel item in model.awards)
        {
            DaToaSangTheoTungKetQua(item.pot, true, false);
        }

		yield return new WaitForSeconds (0.5f);
		
		txtMoneyWinMove.text=Utility.Convert.ChipToK(model.player.moneyExchange);
		txtMoneyWinMove.gameObject.SetActive (true);
		// MoveFrom starts the text at txtMoneyWin's position and brings it back to its own over 2
		// seconds.
		iTween.MoveFrom(txtMoneyWinMove.gameObject, 
		                iTween.Hash("position", txtMoneyWin.transform.position, "time",2));
		iTween.ScaleTo(txtMoneyWinMove.gameObject,
			           iTween.Hash("scale",new Vector3(1,1,1),"time",1));
		yield return new WaitForSeconds(1);
		Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.COIN_DROP);
		yield return new WaitForSeconds (1f);
		
		txtMoneyWinMove.gameObject.SetActive (false);
		
		if (currency.Equals("IP")){
			txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.money);
		} else {
			txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.xu);
		}
		yield return new WaitForSeconds ( 1f);
		dangQuay = false;
		if (countFreePlay > 0) {
			btnQuay.GetComponentInChildren<Text> ().text = "Quay Miễn phí ("+countFreePlay+")";
		} else {
			btnQuay.GetComponentInChildren<Text> ().text = "Quay";
		}
		foreach (AwadsModel item in model.awards)
		{
			DaToaSangTheoTungKetQua (item.pot, false, false);
		}
		// The box window comes before a pending exit; HandOpentCoffer handles the exit after the
		// boxes.
		if (countCoffer > 0) {
			UIManager.Instance.openWindow ("ui_dap_hop");
		} else if (Singleton<GameManager>.Instance.isRegisOut) {
			Singleton<GameManager>.Instance.isRegisOut = false;
            Gate.instance.sendNotification((uint)ENotifyProxy.QUIT_ROOM);
		}
		// In auto mode the button stays disabled and the next spin waits until no coffers remain;
		// HandOpentCoffer restarts it otherwise.
		if (tuQuay) {
			yield return new WaitForSeconds(2);
			if (!dangQuay && countCoffer <= 0) {
				OnClickStart();
			}
		} else {
			btnQuay.enabled = true;
		}

	}

	public void OpentCoffer(){
		UIManager.Instance.openWindow ("ui_dap_hop");
	}

	public void HandlAwadsFinish(int ratio, byte awadstype,int countLottery=0){
		TypeFinishNuoiGa type = (TypeFinishNuoiGa)awadstype;
		switch (type) {
		case TypeFinishNuoiGa.MONEY:
			txtBonusMoney.gameObject.SetActive (true);
			// Betting 1000 with ratio 5 shows "5000"; AddMoney1 hides it when the scale-up ends.
			txtBonusMoney.text = (betting * ratio).ToString ();
			iTween.ScaleTo (txtBonusMoney.gameObject,
                       iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 1.0f, "oncomplete", "AddMoney1",
                       "oncompletetarget", gameObject, "oncompleteparams", txtBonusMoney.gameObject));
			break;
		case TypeFinishNuoiGa.FREE_PLAY:
			countFreePlay += ratio;
			StartCoroutine (ShowMSG (0.8f,"Bạn nhận được "+ratio+" lần quay miễn phí!"));
			break;
		case TypeFinishNuoiGa.LUCKY_COFFER:
			StartCoroutine (ShowMSG (0.8f,"Bạn nhận được "+ratio+" lần mở hộp quà!"));
			countCoffer += ratio;
			break;
		case TypeFinishNuoiGa.LOTTERY:
			if (countLottery>0){
				StartCoroutine (ShowMSG (0.8f,"Bạn nhận được "+ratio+" mã dự thưởng!"));
			}else {
				StartCoroutine (ShowMSG (0.8f,"Rất tiếc mã dự thưởng đã hết!"));
			}
			break;
		// Unknown award types show nothing.
		default:
			break;
		}
	}

	/// <summary>
	/// Called by iTween by name; the 0.2 scale lets the next MONEY award grow from small again.
	/// </summary>
	public void AddMoney1(GameObject obj){
		obj.transform.localScale = new Vector3 (0.2f,0.2f,0.2f);
		obj.gameObject.SetActive (false);
	}

	/// <summary>
	/// All messages share msgMessage, so whichever coroutine finishes first hides the current text.
	/// </summary>
	public IEnumerator ShowMSG(float time, string msg){
		msgMessage.SetActive (true);
		msgMessage.GetComponentInChildren<Text> ().text = msg;
		yield return new WaitForSeconds (time);
		msgMessage.SetActive (false);
	}

	public void HandReceiveBet(PotInforModel model){

		betting = model.betting;
		// Twenty pots at 500 each show 10000.
		txtTotalBet.text = Utility.Convert.ChipToK(model.pots.Bytes.Length * model.betting);
	}

	public void UpdateUser(){
		txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.money);
	}

	public void UpdatePlayer(long money, string _currency)
    {
    }

	public void UpdatePlayerAfterBreakBox(){
		if (currency.Equals("IP")){
			txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.money);
		} else {
			txtMyMoney.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.xu);
		}
	}

	public void AutoRotate(){
		// The button label holds the state; a label other than these two does nothing.
		if (btnTuQuay.GetComponentInChildren<Text> ().text == "Dừng tự quay") {
			tuQuay = false;
			btnTuQuay.GetComponentInChildren<Text> ().text = "Tự quay";
		} else if (btnTuQuay.GetComponentInChildren<Text> ().text == "Tự quay") {
			tuQuay = true;
			btnTuQuay.GetComponentInChildren<Text> ().text = "Dừng tự quay";
			if (!dangQuay){
				OnClickStart();
			}
		}

	}

	public void HandShowCode(Hashtable lst){
		ManagerSingleton<ViewCodeManager>.Instance.SetData (lst);
        UIManager.Instance.openWindow("ui_popup_maduthuong");
	}

	#endregion
    protected virtual void OnDialogConfirm(eDialogSureType type){
        // Both dialog types send QUIT_ROOM.
        if(type==eDialogSureType.eQuitRoom){
            Gate.instance.sendNotification((uint)ENotifyProxy.QUIT_ROOM);
        }
        if(type==eDialogSureType.eQuit){
            Gate.instance.sendNotification((uint)ENotifyProxy.QUIT_ROOM);
        }
    }

    #region GemMethods
    protected virtual void OnDestroy() {
		// Undoes Awake's subscription and mediator registration.
		ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
		Gate.instance.removeMediator(4u);
        GamePlayNuoiGaManager.Instance.ClearPlayersInGame();
    }
    #region Gem
    private bool tuQuay = false, dangQuay=false;
    
    private void initDefaultGems() {       
        // The first call builds numGems images; later calls only re-randomize gems 15 to 29.
        if (lst_gems.Count <= 0) {
            float vertical_space = 10f;
            float khoangcach = 60f;
            for (int i = 0; i < numGems; i++) {
                Gem gem = new Gem();
                gem.image = new GameObject();
                gem.image.AddComponent<Image>();
                // Random type r uses sprites 2r and 2r + 1.
                int random = UnityEngine.Random.Range(0, numGemTypes);
                gem.image.GetComponent<Image>().sprite = sprt_gems[random*2];
                gem.sprt_normal = sprt_gems[random * 2];
                    
                
                gem.image.transform.SetParent(cac_cot_gem[i % numColumns].transform);
                gem.toasang = true;
                gem.sprt_toasang = sprt_gems[random * 2+1];
                // Gem 7 goes to column 2 at y = -(7 / 5) * 60 + 10 = -50.
                gem.image.transform.localPosition = new Vector3(0, -(i / 5) * khoangcach + vertical_space, 1f);
                gem.image.transform.localScale = new Vector3(1, 1, 1);
                lst_gems.Add(gem);
            }
        }
        else {
            for (int i = 15; i < 30; i++) {
                int random = UnityEngine.Random.Range(0, numGemTypes);
                lst_gems[i].image.GetComponent<Image>().sprite = sprt_gems[random * 2];
            }
        }
    }
    
    private void initGems(List<int> dulieu_tu_server) {
        // Server values are one-based types; value 1 maps to sprites 0 and 1. Values must lie in 1
        // to numGemTypes and their count may not exceed lst_gems.Count.
        for (int i = 0; i < dulieu_tu_server.Count; i++) {
            lst_gems[i].image.GetComponent<Image>().sprite = sprt_gems[(dulieu_tu_server[i]-1)*2];
            lst_gems[i].sprt_normal = sprt_gems[(dulieu_tu_server[i] - 1) * 2];
            lst_gems[i].value = dulieu_tu_server[i];
            lst_gems[i].toasang = true;
            lst_gems[i].sprt_toasang = sprt_gems[(dulieu_tu_server[i] - 1) * 2+1];
        }
    }


    public void ShowResult(bool isShow) {
        for (int i = 0; i < lines.Length; i++){
				DaToaSangTheoTungKetQua (lines [i], isShow, false);
		}
	}
    
    private void DaToaSangTheoTungKetQua(int line, bool isShow, bool demo) {
		int index = line - 1;
		winLines[index].transform.FindChild("Image").gameObject.SetActive (isShow);
		winLines[index].transform.FindChild("Line").gameObject.SetActive (isShow);
        for (int i = 0; i < 5; i++) {

            if (demo)//Chế độ demo: xem ăn được đường nào
            {
                if (isShow) {
                    lst_gems[sosanh_kq[index][i]].image.GetComponent<Image>().sprite = lst_gems[sosanh_kq[index][i]].sprt_toasang;
                    // Grows the gem to 1.1, and iTween calls FinishITween by name to shrink it
                    // back.
                    iTween.ScaleTo(lst_gems[sosanh_kq[index][i]].image, iTween.Hash("x", 1.1f, "y", 1.1f
                       , "time", 0.5f, "oncomplete", "FinishITween", "oncompletetarget", this.gameObject
                       , "oncompleteparams", lst_gems[sosanh_kq[index][i]]));
                }
                else {
                    lst_gems[sosanh_kq[index][i]].image.GetComponent<Image>().sprite = lst_gems[sosanh_kq[index][i]].sprt_normal;
                }
            }
            else {
                if (lst_gems[sosanh_kq[index][i]].toasang)
                {
                    if (isShow)
                    {
                        lst_gems[sosanh_kq[index][i]].image.GetComponent<Image>().sprite = lst_gems[sosanh_kq[index][i]].sprt_toasang;
                        iTween.ScaleTo(lst_gems[sosanh_kq[index][i]].image, iTween.Hash("x", 1.1f, "y", 1.1f
                           , "time", 0.5f, "oncomplete", "FinishITween", "oncompletetarget", this.gameObject
                           , "oncompleteparams", lst_gems[sosanh_kq[index][i]]));
                    }
                    else
                    {
                        lst_gems[sosanh_kq[index][i]].image.GetComponent<Image>().sprite = lst_gems[sosanh_kq[index][i]].sprt_normal;
                    }
                }
            }
        }
    }
   
    /// <summary>
    /// iTween oncomplete target, receiving the Gem passed as oncompleteparams.
    /// </summary>
    private void FinishITween(Gem gem) {
        iTween.ScaleTo(gem.image, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
    }
    #endregion

    #endregion

    #region chat
    private void CreatChatUI() {
        // Loaded from a Resources path, so the prefab must sit under a Resources folder.
        GameObject prefs = Resources.Load("UI/Chat/ui_chat") as GameObject;
        ui_chat = GameObject.Instantiate(prefs);
        ui_chat.GetComponent<ChatView>().txtSingleChat = singleChat;
        OnShowChat();
    }
    public void OnShowChat() {
        ui_chat.SetActive(true);
    }
    #endregion
}

/// <summary>
/// One reel cell: its image, its server type value, and normal and highlighted sprites; toasang
/// gates highlighting outside demo mode.
/// </summary>
public class Gem {

    public GameObject image;
    public int value;
    public bool toasang;
    public Sprite sprt_toasang;
    public Sprite sprt_normal;

    /// <summary>
    /// Same sprite swap as the view's line lighting, but without the shrink back to scale 1.
    /// </summary>
    public void ToaSang(bool isShow) {
        if (isShow) {
            image.GetComponent<Image>().sprite = sprt_toasang;
            iTween.ScaleTo(image, iTween.Hash("x", 1.1f, "y", 1.1f
                       , "time", 0.5f));
        }
        else {
            image.GetComponent<Image>().sprite = sprt_normal;
        }
    }
    void FinishITween() {
		Utility.ShowDebugLog ("aaaaaaaaaaaaaaaaaaaaaa");
        iTween.ScaleTo(image, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f));
    }
}
