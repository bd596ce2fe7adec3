/*
 * Runs the table view for a game of thirteen-card hands built on the TLMN view. It deals and
 * animates hands, lets the local player swap cards by clicking or dragging, and scores the three
 * hands (chi) on the client to show labels and special results. It then plays back the server's
 * end-of-round results chi by chi. The local arrangement is held twice, in the numbers byte array
 * and in currentPlayer.playerCards, and every swap must change both at the same index so that
 * positions 0–4, 5–9 and 10–12 stay chi 1, 2 and 3. The flags isFinish, IsSwap, didShowOnFinish
 * and onSwapWhenClickedCard are shared between the result handlers, Update, the click state
 * machine and the coroutine that shuffles opponents' cards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using Sfs2X.Util;
using System;

public class GamePlayMauBinhView : GamePlayTLMNView {

	/// <summary>
	/// The three evaluated chi. Show rebuilds them from numbers, taking positions 0–4, 5–9 and
	/// 10–12, so the last chi has only three cards.
	/// </summary>
	public ChiMauBinh[] CacChi;
	public byte[] numbersChi1;
	public byte[] numbersChi2;
	public byte[] numbersChi3;
	/// <summary>
	/// The local hand in display order. Values may be 52 or more until ChangeValueCard reduces
	/// them, which is why every id comparison here uses % 52.
	/// </summary>
	public byte[] numbers;
	public int number_sanh;
	/// <summary>
	/// Indexed by the integer value of a Chi result, both for the per-chi labels and for the
	/// special-result banner.
	/// </summary>
	public Sprite[] sprChi;
	public Image[] imgChi;
	public Image imgMauThau;
	public Image imgBinhLung;
	public GameObject clearOnCardClick;
	public GameObject objPanelXepLai;
	public GameObject objWarning;
	public Button btnXepXong;

	/// <summary>
	/// The first card the local player has clicked. It waits here until a second click asks for a
	/// swap, or until a drag or unclick releases it.
	/// </summary>
	private MauBinhCard cardOnClick;
	/// <summary>
	/// While true, OnArrangeCards keeps swapping opponents' face-down cards at random.
	/// </summary>
	private bool IsSwap;
	private bool isFinish;
	/// <summary>
	/// Makes Update call SetUpBeginShowCardsResult only once per finished round. RestartGame resets
	/// it.
	/// </summary>
	private bool didShowOnFinish;
	/// <summary>
	/// Set while a click-triggered swap animation runs. It stops OnClearCardOnClick from restoring
	/// the selected card halfway through the swap.
	/// </summary>
	private bool onSwapWhenClickedCard;

	protected virtual void Awake () 
	{
		Utility.ChangeFrontInObject (this.gameObject);
		// The mediator is registered under key 4u. OnDestroy removes it with the same key.
		Gate.instance.registerMediator (new GamePlayMauBinhMediator (this,4u));
		ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
		this.cardOnClick = null;
		this.didShowOnFinish = false;
		this.onSwapWhenClickedCard = false;
		this.btnXepXong.onClick.AddListener (() => {
			this.XepBaiXong();
		});
	}

	public override void Update()
	{
		base.Update ();
		// Runs every frame so that clicks and drags on the local cards are handled as they happen.
		this.CheckCardsOnClick ();
		// isFinish is set by the result coroutines. The layout change runs once on the first frame
		// after that.
		if (this.isFinish && !this.didShowOnFinish) {
			SetUpBeginShowCardsResult();
		}
	}

	public override void OnDestroy() 
	{	
		Gate.instance.removeMediator (4u);
		GamePlayMauBinhManager.Instance.ClearPlayersInGame ();
		// Unsubscribes so the dispatcher stops calling a destroyed view.
		ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
	}
	
	/// <summary>
	/// Reduces every id to the range 0–51 before sending the arrangement with a true flag. SwapCard
	/// sends the same array with false.
	/// </summary>
	public void XepBaiXong () 
	{
		ChangeValueCard ();
		Gate.instance.sendNotification (311u, new object[]{numbers,true});
	}
	

	/// <summary>
	/// Marks a player as done arranging. For the local player it also locks the cards, drops any
	/// selection and reorders each of the three chi.
	/// </summary>
	public void PlayerFinish(string username)
	{
		PlayerViewTLMN playerView = FindPlayerView (username);
		if (playerView != null && currentPlayer != null) 
		{
			if(playerView.player != null && playerView.player.playerInfo.username.Equals(currentPlayer.playerInfo.username)){
				btnXepXong.gameObject.SetActive(false);
				IsSwap = false;
				SetActiveOnCurCards(false);
				this.OnClearCardOnClick();
				// The three chi are reordered in sequence, because each call swaps cards across
				// positions from index*5 to the end of the hand.
				this.SapXepChi(CacChi[0],0);
				this.SapXepChi(CacChi[1],1);
				this.SapXepChi(CacChi[2],2);
			}
			playerView.objXepXong.SetActive(true);
			PlayerMauBinh01 playerFinish = playerView.player as PlayerMauBinh01;
			playerFinish.xepBaiXong = true;
		}
	}

	/// <summary>
	/// Moves the local player's cards in chi index into the order of chi.bobaiChi and applies each
	/// swap to both playerCards and numbers. Flushes, straights and Thu are shown high to low. A
	/// chi with no combination keeps only the last entry of cardIDs. CuLu is reversed when its
	/// second and third entries differ.
	/// </summary>
	void SapXepChi(ChiMauBinh chi,int index)
	{
		if (currentPlayer != null) {
			if (chi.result == Chi.Thung || chi.result == Chi.Sanh || chi.result == Chi.Thu) {
				chi.bobaiChi.Sort ();
				chi.bobaiChi.Reverse ();
			} else if (chi.result == Chi.None) {
				chi.bobaiChi.Clear();
				chi.bobaiChi.Add (chi.cardIDs[chi.cardIDs.Length-1]);
			} else {
				if(chi.result == Chi.CuLu && chi.bobaiChi[1]!=chi.bobaiChi[2])
				{
					chi.bobaiChi.Reverse();
				}
			}

			// The show effect is applied to every card from the start of this chi to the end of
			// the hand, not only to this chi.
			for (int j = index * 5; j < currentPlayer.playerCards.Count; j++) {
				currentPlayer.playerCards[j].gameObj.GetComponent<CardMauBinhTexture>().SetEffectShowCard();
			}

			bool isChangeFirst = false;

			// Slot i of the chi is position i + index*5. For example, with index 1 and bobaiChi[0]
			// found at position 7, cards 7 and 5 trade places.
			for (int i = 0; i < chi.bobaiChi.Count; i++) {
				int index2 = findCard(chi.bobaiChi[i],index);
				
				// findCard returns -1 when nothing matches. A match at position 0 is also left in
				// place.
				if(index2>0)
				{
					MauBinhCard swapCard = currentPlayer.playerCards[index2] as MauBinhCard;
					swapCard.gameObj.GetComponent<CardMauBinhTexture>().RevertState();

					MauBinhCard latestCard = currentPlayer.playerCards[i + (index * 5)] as MauBinhCard;
					// Ids are compared modulo 52, so two values of the same card are treated as
					// the same card and nothing is swapped.
					if(swapCard.cardId%52 != latestCard.cardId%52)
					{
						swapCard.gameObj.GetComponent<CardMauBinhTexture>().SetIndexSiblingBegin(swapCard.gameObj.transform.GetSiblingIndex());
						swapCard.gameObj.GetComponent<CardMauBinhTexture>().OnSwapWhenShowCardResult(latestCard.gameObj);
						MauBinhCard tg = currentPlayer.playerCards[index2] as MauBinhCard;
						currentPlayer.playerCards[index2] = currentPlayer.playerCards[i + (index * 5)];
						currentPlayer.playerCards[i + (index * 5)] = tg;

						byte t = numbers[index2];
						numbers[index2] = numbers[i + index * 5];
						numbers[i + index * 5] = t;
					}
				}

				// The first time a match is found beyond position 1, the cards already placed in
				// this chi have their state reverted.
				if(index2 > 1 && !isChangeFirst)
				{
					isChangeFirst = true;
					for (int j = 0; j < i; j++)
					{
						MauBinhCard latestCard = currentPlayer.playerCards[j + (index * 5)] as MauBinhCard;
						latestCard.gameObj.GetComponent<CardMauBinhTexture>().RevertState();
					}
				}
			}

		}

	}
	

	/// <summary>
	/// A linear search that starts at the first position of chi index. It matches modulo 52, so 3
	/// and 55 are the same card, and it returns -1 when no card matches.
	/// </summary>
	public int findCard(byte id, int index) 
	{
		for (int i = index * 5; i < currentPlayer.playerCards.Count; i++) 
		{
			if(currentPlayer != null && currentPlayer.playerCards != null && (currentPlayer.playerCards[i].cardId%52).Equals(id%52)){
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Stores the caller's array itself, not a copy, so later swaps change that array. It then
	/// allocates the chi buffers that Show needs and shows the first evaluation. cards must hold at
	/// least 13 entries.
	/// </summary>
	public void SetDefaultCardToArray(byte[] cards)
	{
		this.numbers = cards;
		this.numbersChi1 = new byte[5];
		this.numbersChi2 = new byte[5];
		this.numbersChi3 = new byte[3];
		this.CacChi = new ChiMauBinh[3];
		this.ShowText(CheckMauThau());
	}

	/// <summary>
	/// Copies the current arrangement into the per-chi buffers and builds a new ChiMauBinh for each
	/// one. Any earlier evaluation is replaced. It must run after SetDefaultCardToArray, because
	/// that method allocates the buffers.
	/// </summary>
	public void Show()
	{
		// Gộp lại thành mãng chi có số cần check
		for (int i = 0; i < 5; i++) {
			numbersChi1[i] = numbers[i];
		}
		int k = 5;
		int m = 0;
		while (k < 10) {
			numbersChi2[m] = numbers[k];
			k++;
			m++;
		}
		int n = 10;
		int p = 0;
		while (n < 13) {
			numbersChi3[p] = numbers[n];
			n++;
			p++;
		}
		this.CacChi[0] = new ChiMauBinh(this.numbersChi1);
		this.CacChi[1] = new ChiMauBinh(this.numbersChi2);
		this.CacChi[2] = new ChiMauBinh(this.numbersChi3);
		
		this.CacChi[0].result = this.CacChi[0].GetResult ();
		this.CacChi[1].result = this.CacChi[1].GetResult ();
		this.CacChi[2].result = this.CacChi[2].GetResult ();
		
		Utility.ShowErrorLog(this.CacChi[0].result.ToString() + "  " + CacChi[0].bobaiChi.Count);
		Utility.ShowErrorLog(this.CacChi[1].result.ToString() + "  " + CacChi[1].bobaiChi.Count);
		Utility.ShowErrorLog(this.CacChi[2].result.ToString() + "  " + CacChi[2].bobaiChi.Count);
	}

	/// <summary>
	/// Swaps only the first two evaluated chi objects. numbers and the card objects are left as
	/// they were.
	/// </summary>
	public void DoiChi()
	{
		Show ();
		ChiMauBinh tgchi = CacChi [0];
		CacChi [0] = CacChi [1];
		CacChi[1] = tgchi;
	}

	public void SoSanh()
	{
		Utility.ShowErrorLog(CacChi[0].result.ToString() + "   " + CacChi[2].result.ToString() + "   " + CacChi[0].SoSanh2Chi(CacChi[2]));
		Utility.ShowErrorLog(CacChi[0].result.ToString() + "   " + CacChi[1].result.ToString() + "   " + CacChi[0].SoSanh2Chi(CacChi[1]));
		Utility.ShowErrorLog(CacChi[1].result.ToString() + "   " + CacChi[2].result.ToString() + "   " + CacChi[1].SoSanh2Chi(CacChi[2]));
	}

	/// <summary>
	/// Returns the first special result found, in a fixed priority order: SanhRong from the
	/// manager's combined hand, then three straights, three flushes, LucPheBon, and finally
	/// BinhLung. Because the special results come first, a hand that qualifies for one of them is
	/// never reported as BinhLung.
	/// </summary>
	public Chi CheckMauThau()
	{
		Show ();

		Utility.ShowDebugLog (CacChi[0].SoSanh2Chi(CacChi[1]) + "  " + CacChi[1].SoSanh2Chi(CacChi[2]));
		if (GamePlayMauBinhManager.Instance.allChi.XacDinhSanh()) {
			return Chi.SanhRong;
		}

		if (CacChi[0].sanh && CacChi[1].sanh && CacChi[2].sanh) {
			return Chi.BaCaiSanh;
		} 
		
		if (CacChi[0].cungChat && CacChi[1].cungChat && CacChi[2].cungChat)
		{
			return Chi.BaCaiThung;
		}
		
		// LucPheBon needs chi 1 and 2 to be Thu, TuQuy or CuLu, chi 3 to be Doi, and six
		// non-overlapping equal pairs in the combined hand.
		if ((CacChi[0].result == Chi.Thu || CacChi[0].result == Chi.TuQuy || CacChi[0].result == Chi.CuLu) 
		    && (CacChi[1].result == Chi.Thu || CacChi[1].result == Chi.TuQuy || CacChi[1].result == Chi.CuLu) 
		    && CacChi[2].result == Chi.Doi && this.XacDinhSoLanBangNhau () == 6) {
			return Chi.LucPheBon;
		}	

		// BinhLung when chi 1 does not beat chi 2 or chi 2 does not beat chi 3, as judged by
		// SoSanh2Chi.
		if(!CacChi[0].SoSanh2Chi(CacChi[1]) || !CacChi[1].SoSanh2Chi(CacChi[2]))
		{
			return Chi.BinhLung;
		}

		return Chi.None;
	}

	/// <summary>
	/// Counts equal neighbours in allChi.cardIDs and skips past each matched pair, so pairs never
	/// overlap. For the order a a b b c it matches at i=1 and then jumps to compare positions 2 and
	/// 3, giving 2. Three equal cards in a row count once and four count twice. Only adjacent
	/// positions are compared.
	/// </summary>
	int XacDinhSoLanBangNhau()
	{
		int n = 0;
		for (int i = 1; i < GamePlayMauBinhManager.Instance.allChi.cardIDs.Length; i++) {
			if(GamePlayMauBinhManager.Instance.allChi.SoSanh(GamePlayMauBinhManager.Instance.allChi.cardIDs[i-1],GamePlayMauBinhManager.Instance.allChi.cardIDs[i]) == 0)
			{
				n++;
				i++;
			}
		}
		return n;
	}

	/// <summary>
	/// Both countdown states hide the warning that HandUpdateGame can show.
	/// </summary>
	public override void ShowStartTime(int time) 
	{
		base.ShowStartTime (time);
		objWarning.SetActive (false);
	}
	
	public override void ShowDelayFinish(float time) 
	{
		base.ShowDelayFinish (time);
		objWarning.SetActive (false);
	}
	
	/// <summary>
	/// Clears the round state: flags, chi labels, banners and every seated player's result markers,
	/// ready for a new deal.
	/// </summary>
	public override void RestartGame()
	{
		base.RestartGame();
		IsSwap = false;
		clearOnCardClick.SetActive (false);
		this.didShowOnFinish = false;
		this.isFinish = false;
		for (int i=0; i<3; i++) {
			imgChi[i].gameObject.SetActive (false);
		}
		foreach (PlayerViewTLMN playerView in GetPlayerActive()) {
			PlayerMauBinh01 player = playerView.player as PlayerMauBinh01;
			if(player != null)
			{
				player.xepBaiXong = false;
				player.isBinhLung = false;
				player.isMauThau = false;
				player.isThangSapHam = false;
				player.isThuaSapHam = false;
			}

			// The check is on objMauThau, but the object hidden is imgHoa.
			if(playerView.objMauThau != null)
			{
				playerView.imgHoa.gameObject.SetActive(false);
			}
			
			if (playerView.objMauThau != null) {
				playerView.objMauThau.SetActive (false);
			}
			
			if (playerView.objBinhLung != null) {
				playerView.objBinhLung.SetActive (false);
			}

			if (playerView.objSapHam != null) {
				playerView.objSapHam.SetActive (false);
			}
			
			if (playerView.objAddMoney != null) {
				playerView.objAddMoney.SetActive (false);
			}
			
			if (playerView.objSubMoney != null) {
				playerView.objSubMoney.SetActive (false);
			}
		}
		imgBinhLung.gameObject.SetActive (false);
		imgMauThau.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Starts the deal and turns on random swapping for opponents. Cards are dealt only when a
	/// local player exists, and only to seats that are shown and have a player. The last argument
	/// to ShowDealCards is true for everyone except the local player.
	/// </summary>
	public override void DrawCard()
	{
		isFinish = false;
		this.isDelayStartGame = false;
		StopTimeStart ();
		btnStart.gameObject.SetActive (false);
		Singleton<AudioManager>. Instance.PlaySound(AudioManager.SoundEfectCard.BAI_CHIA);
		IsSwap = true;
		clearOnCardClick.SetActive (true);
		if (currentPlayer != null) {
			for (int i = 0; i < playerView.Length; i++) {
				if (playerView [i].btnInfo.gameObject.activeInHierarchy && playerView [i].player != null) {
					ShowDealCards ((PlayerMauBinh01)playerView [i].player, playerView [i].portCard,!(playerView[i].player.playerInfo.username.Equals(currentPlayer.playerInfo.username)));
				}
			}
		}
		btnXepXong.gameObject.SetActive(true);
		objPanelXepLai.SetActive (true);
	}
	
	/// <summary>
	/// Places the cards in three rows of five, five and three. j is the column inside the row, and
	/// posy rises by dely for each row. For example, local card i=7 gets j=2 and posy = base + 90.
	/// Opponents use the tighter spacings 30 and 20.
	/// </summary>
	void ShowDealCards(PlayerMauBinh01 player, GameObject portCardTo, bool isDoiThu){
		float posy = portcard.transform.position.y;
		float dely = 90f;
		float deltaposy = 75f;
		float timeDelta = 0.05f;
		float timePlay = 0.65f; // thời gian diễn ra
		Vector3 v = Vector3.zero;
		int j = 0;
		if (isDoiThu) {
			dely = 30f;
			deltaposy = 20f;
		}
		for (int i = 0; i < player.playerCards.Count; i++) {
			j=i;
			// The base height comes from the portcard field, while x and z come from portCardTo.
			posy=portcard.transform.position.y;
			if (i > 4 && i <= 9) {
				j=i-5;
				posy+=dely; //posy - 1 card
			} else if(i > 9){
				j=i-10;
				posy+=dely*2f; // posy - 2 card
			}
			v = new Vector3 (portCardTo.transform.position.x, posy, portCardTo.transform.position.z);
			player.playerCards [i].OnInstanceCard (cardPrefab ,portCardTo .transform, centerPort.transform .position,new Vector3(0.5f,0.5f,0f),Quaternion.Euler(0f,180f,0f));
			// Each card is put just above the previous one in sibling order. The first card of the
			// second and third rows (i 5 and 10) is put five slots lower instead.
			if (i > 0) {
				int index = player.playerCards[i-1].gameObj.transform.GetSiblingIndex();
				if(i == 5 || i == 10)
				{
					index-=5;
				}
				player.playerCards [i].gameObj.transform.SetSiblingIndex(index+1);	
			}

			MauBinhCard card = player.playerCards [i] as MauBinhCard;
			// Opponents' cards move face down in 0.25 s, the local cards in 0.65 s. Each card
			// starts 0.05 s after the one before it.
			if (isDoiThu) {
				timePlay  = 0.25f;
				card.OnMoveCardClose(timePlay, v, timeDelta , timeDelta*i, j,deltaposy);
			}else{
				card.OnMoveCardWithDelta(timePlay, v, timeDelta , timeDelta*i, j,deltaposy,i);
			}

			MauBinhCard copy = player.playerCards[i] as MauBinhCard;
			// Only the local player's cards can be clicked or dragged.
			if (copy.gameObj.GetComponent<CardMauBinhTexture>() && !isDoiThu) {
				copy.gameObj.GetComponent<CardMauBinhTexture>().SetCanActive(true);
			}
		}
		// Each opponent with cards gets its own shuffling coroutine.
		if (isDoiThu && player.playerCards.Count > 0) {
			StartCoroutine(OnArrangeCards(player));
		}
	}

	/// <summary>
	/// Sets the three chi labels from sprChi and then shows the banner for mauthau. A result other
	/// than None and BinhLung shows imgMauThau, unless the first seat's objMauThau is already
	/// active. In that case, and for BinhLung, the BinhLung image is shown instead.
	/// </summary>
	void ShowText(Chi mauthau){
		for (int i=0; i<3; i++)
		{
			imgChi[i].gameObject.SetActive (true);
			imgChi[i].sprite=sprChi[(int)CacChi[i].result];
			imgChi[i].SetNativeSize();
		}

		if (mauthau!=Chi.None) {
			if(mauthau != Chi.BinhLung && !playerView[0].objMauThau.activeSelf){
				imgBinhLung.gameObject.SetActive(false);
				imgMauThau.gameObject.SetActive(true);
				imgMauThau.transform.FindChild("Image").GetComponent<Image>().sprite = sprChi[(int)mauthau];
				imgMauThau.SetNativeSize();
			}
			else{
				imgMauThau.gameObject.SetActive(false);
				imgBinhLung.gameObject.SetActive(true);
				imgBinhLung.SetNativeSize();
			}
			
		}
		else{
			imgMauThau.gameObject.SetActive(false);
			imgBinhLung.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Waits 1 s plus 1 or 2 whole seconds (the integer Random.Range leaves out its upper bound).
	/// It then swaps two random cards and schedules itself again. The loop stops once IsSwap is
	/// false or the player has finished arranging.
	/// </summary>
	IEnumerator OnArrangeCards(PlayerMauBinh01 player){ // hàm auto xếp bài
		yield return new WaitForSeconds (1f);
		int value = UnityEngine.Random.Range (1, 3);
		yield return new WaitForSeconds(value);
		if (IsSwap) {
			// When fewer than 5 s of countdown remain, IsSwap is cleared. This round's swap still
			// happens, but the next run stops.
			if(playerView[0].currentCdTime < 5f && !isFinish)
			{
				IsSwap = false;
			}

			if(!player.xepBaiXong)
			{
				var index1 = UnityEngine.Random.Range(0,player.playerCards.Count); // random card1
				var index2 = RandomDifferent (index1,player.playerCards.Count); // random card 2
				if(index1 >=0 && index2 >=0)
				{
					var card = player.playerCards[index1] as MauBinhCard;
					var swapCard = player.playerCards[index2] as MauBinhCard;

					if(card.gameObj.GetComponent<CardMauBinhTexture>()){
						card.gameObj.GetComponent<CardMauBinhTexture>().OnSwapOtherObjectInOpposite(swapCard.gameObj,0.5f);
						// The list is swapped together with the animation, so later draws refer to
						// the new positions.
						var tg = player.playerCards[index1] as MauBinhCard;
						player.playerCards[index1] = player.playerCards[index2];
						player.playerCards[index2] = tg;
					}

					StartCoroutine(OnArrangeCards(player));
				}

			}
		}
	}

	/// <summary>
	/// Draws again until the index differs from x. Returns -1 when max is zero or negative.
	/// </summary>
	int RandomDifferent(int x,int max){
		if (max <= 0) {
			return -1;
		}
		var index2 = UnityEngine.Random.Range(0,max);
		if (index2 == x) {
			return RandomDifferent(x,max);
		}
		return index2;
	}

	public override void Discard(byte[] cards, string userName,int handSize)
	{		
		base.Discard (cards,userName,handSize);
	}

	/// <summary>
	/// Puts the selected card back to its saved sibling index, state, scale and click flag. It
	/// leaves cardOnClick set, so callers must clear it themselves.
	/// </summary>
	void RevertCardOnClicked()
	{
		if (this.cardOnClick == null)
			return;
		this.cardOnClick.gameObj.transform.SetSiblingIndex(this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture>().GetIndexSiblingBegin());
		this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture>().RevertState ();
		this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().RevertLocalScale ();
		this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().IsClick (false);
	}

	void SetActiveOnCurCards(bool x){
		if (currentPlayer != null) {
			for (int i = 0; i < currentPlayer.playerCards.Count; i++) {
				MauBinhCard card = currentPlayer.playerCards[i] as MauBinhCard;
				card.gameObj.GetComponent<CardMauBinhTexture> ().SetCanActive(x);
			}
		}
	}

	/// <summary>
	/// A per-frame click state machine that runs only while the first seat's countdown is above
	/// zero. A selection is released when its card is unclicked or when another card is being
	/// dragged. With no selection, a clicked card becomes the selection. With a selection, a second
	/// clicked card starts the swap animation and locks all local cards.
	/// </summary>
	void CheckCardsOnClick ()
	{
		if (currentPlayer != null && playerView[0].timeCountDown > 0) {
				if (cardOnClick != null) {
						if (!this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().IsClick ()) {
								SetActiveOnCurCards (true);
								onSwapWhenClickedCard = false;
								cardOnClick = null;
								return;
						}
						for (int i = 0; i < currentPlayer.playerCards.Count; i++) {
								GameObject cardControl = currentPlayer.playerCards [i].gameObj;
								if (this.cardOnClick == null)
										return;
								if (cardControl != this.cardOnClick.gameObj && cardControl.GetComponent<CardMauBinhTexture> ().IsDrag ()) {
										// Before the selection is dropped, saved sibling indexes
										// are adjusted for the drag. For example, a dragged card
										// saved at 3 becomes 4. If the selection is saved at 6,
										// then 4 ≤ 6, so the selection becomes 5 and the dragged
										// card goes back to 3.
										cardControl.GetComponent<CardMauBinhTexture> ().SetIndexSiblingBegin (cardControl.GetComponent<CardMauBinhTexture> ().GetIndexSiblingBegin () + 1);
										if (cardControl.GetComponent<CardMauBinhTexture> ().GetIndexSiblingBegin () <= this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().GetIndexSiblingBegin ()) {
												this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().SetIndexSiblingBegin (this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().GetIndexSiblingBegin () - 1);
												cardControl.GetComponent<CardMauBinhTexture> ().SetIndexSiblingBegin (cardControl.GetComponent<CardMauBinhTexture> ().GetIndexSiblingBegin () - 1);		
										} 
										RevertCardOnClicked ();
										this.cardOnClick = null;
										break;
								}
						}
				}
				
				for (int i = 0; i < currentPlayer.playerCards.Count; i++) {
						MauBinhCard card = currentPlayer.playerCards [i] as MauBinhCard;
						if (cardOnClick != null) {
								if (card.gameObj.GetComponent<CardMauBinhTexture> ().IsClick () && cardOnClick != card) {
										SetActiveOnCurCards (false);
										this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().OnSwapOtherObjectWhenClick (card.gameObj);
										onSwapWhenClickedCard = true;
										break;
								}
						} else {
								// The loop does not break here, so if several cards report a
								// click, the last one in the list becomes the selection.
								if (card.gameObj.GetComponent<CardMauBinhTexture> ().IsClick ()) {
										cardOnClick = card;
								}
						}
				}
		}
	}

	/// <summary>
	/// Restores and releases the selected card unless a click swap is in progress.
	/// </summary>
	public void OnClearCardOnClick()
	{
		if (this.cardOnClick != null && !onSwapWhenClickedCard) {
			this.cardOnClick.gameObj.transform.SetSiblingIndex (this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().GetIndexSiblingBegin());
			this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().RevertState();
			this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().RevertLocalScale();
			this.cardOnClick.gameObj.GetComponent<CardMauBinhTexture> ().IsClick (false);
			this.cardOnClick = null;
		}
	}

	/// <summary>
	/// Finds both cards in numbers by id modulo 52. If an id appears more than once, the last match
	/// wins. If it is not found, its index stays 0. The swap is applied to numbers and playerCards,
	/// the chi are re-scored and shown, and the new arrangement is sent with a false flag.
	/// </summary>
	public void SwapCard(byte cardID1,byte cardID2)
	{
		if (currentPlayer != null) {
			int index1=0,index2 = 0;
			for (int i = 0; i < numbers.Length; i++) {
				if(numbers[i]%52 == cardID1%52)
				{
					index1 = i;
				}
				if(numbers[i]%52 == cardID2%52)
				{
					index2 = i;
				}
			}
			byte num1 = numbers[index1];
			numbers[index1] = numbers[index2];
			numbers[index2] = num1;

			MauBinhCard card1 = currentPlayer.playerCards[index1] as MauBinhCard;
			currentPlayer.playerCards[index1] = currentPlayer.playerCards[index2];
			currentPlayer.playerCards[index2] = card1;

			// The values are reduced before CheckMauThau, so the chi are built from ids in the
			// range 0–51.
			this.ChangeValueCard ();
			this.ShowText(CheckMauThau());
			this.ChangeValueCard();
			btnXepXong.gameObject.SetActive(true);
			Gate.instance.sendNotification (311u, new object[]{this.numbers,false});
		}
	}

	/// <summary>
	/// Reduces each value modulo 52. For example, 57 becomes 5 and 12 stays 12.
	/// </summary>
	void ChangeValueCard ()
	{
		for (int i = 0; i < numbers.Length; i++) {
			numbers[i] = (byte)(numbers [i] % 52);
		}
	}

	/// <summary>
	/// Shows a player's BinhLung result. On the first result of the round it also locks input,
	/// hides the rearrange panel, stops the countdown and waits an extra 0.5 s. The player's cards
	/// get the ids from the summary and are revealed as one block from position 0. Unlike
	/// ShowMauBinh, this is not limited to other players.
	/// </summary>
	public IEnumerator ShowBinhLung(SummaryMauBinh summaryMauBinh)
	{
		if (!isFinish) {
			SetActiveOnCurCards (false);
			objPanelXepLai.SetActive (false);
			this.playerView [0].StopCountDown ();
			yield return new WaitForSeconds (0.5f);
		}
		yield return new WaitForSeconds (0.1f);
		this.OnClearCardOnClick ();
		IsSwap = false;
		isFinish = true;
		PlayerViewTLMN playerView = FindPlayerView (summaryMauBinh.userName);
		if (playerView != null) 
		{
			if(playerView.objXepXong != null)
			{
				playerView.objXepXong.SetActive(false);
			}

			PlayerMauBinh01 player = playerView.player as PlayerMauBinh01;
			player.isBinhLung = true;
			player.isMauThau = false;
			playerView.objBinhLung.SetActive(true);
			if (playerView.btnInfo.gameObject.activeInHierarchy && currentPlayer != null) {
				for (int i = 0; i < summaryMauBinh.hand.Bytes.Length; i++) {
					MauBinhCard card = playerView.player.playerCards [i] as MauBinhCard;
					card.SetID (summaryMauBinh.hand.Bytes [i]);
				}
				ShowCardsResult ((PlayerMauBinh01)playerView.player, summaryMauBinh.hand.Bytes, 0);
			}
		}
	}

	/// <summary>
	/// Shows a player's special-hand result. The extra 0.5 s wait happens only for the local
	/// player's own summary. The banner sprite is picked by matching summaryMauBinh.type against
	/// four strings, and any other string leaves indexSprite at -1. Cards are revealed only for
	/// other players, since the local ones are already face up.
	/// </summary>
	public IEnumerator ShowMauBinh(SummaryMauBinh summaryMauBinh)
	{
		if (currentPlayer != null && summaryMauBinh.userName.Equals (currentPlayer.playerInfo.username)) {
			if (!isFinish) {
				SetActiveOnCurCards (false);
				objPanelXepLai.SetActive (false);
				isFinish = true;
			}
			yield return new WaitForSeconds (0.5f);
		}
		yield return new WaitForSeconds (0.1f);
		PlayerViewTLMN playerView = FindPlayerView (summaryMauBinh.userName);
		if (playerView != null) 
		{
			if(playerView.objXepXong != null)
			{
				playerView.objXepXong.SetActive(false);
			}

			PlayerMauBinh01 player = (playerView.player as PlayerMauBinh01);
			player.xepBaiXong = true;
			player.isBinhLung = false;
			player.isMauThau = true;
			playerView.objMauThau.SetActive (true);
			int indexSprite = -1;
			if(summaryMauBinh.type.Equals("Lục phé bôn")){
				indexSprite = 9;
			} else if(summaryMauBinh.type.Equals("Sảnh rồng")){
				indexSprite = 12;
			} else if(summaryMauBinh.type.Equals("3 thùng")){
				indexSprite = 11;
			} else if(summaryMauBinh.type.Equals("3 sảnh")){
				indexSprite = 10;
			}
			playerView.objMauThau.transform.FindChild ("Image").GetComponent<Image> ().sprite = this.sprChi [indexSprite];
			imgMauThau.gameObject.SetActive(false);
			playerView.objMauThau.SetActive (true);
			if (playerView.btnInfo.gameObject.activeInHierarchy && currentPlayer != null && !playerView.player.playerInfo.username.Equals(currentPlayer.playerInfo.username)) {
				for (int i = 0; i < summaryMauBinh.hand.Bytes.Length; i++) {
					MauBinhCard card = playerView.player.playerCards [i] as MauBinhCard;
					card.SetID (summaryMauBinh.hand.Bytes [i]);
				}
				ShowCardsResult ((PlayerMauBinh01)playerView.player, summaryMauBinh.hand.Bytes,0);
			}
		}
	}

	/// <summary>
	/// Plays back the comparison of chi index, from 0 to 2. The first pass applies each action,
	/// adding its points to the target and taking them from the source. The second pass shows each
	/// seated player's money change. The third pass reveals opponents' cards for this chi and
	/// labels each hand type. The first call of the round also ends the arranging phase.
	/// </summary>
	public IEnumerator ShowSoSanhChi(SoSanhChiModel soSanhChiModel, int index)
	{
		if (!isFinish) {
			SetActiveOnCurCards (false);
			objPanelXepLai.SetActive (false);
			IsSwap = false;
			isFinish = true;
			onSwapWhenClickedCard = false;
			this.playerView [0].StopCountDown ();
			yield return new WaitForSeconds (0.5f);
		}
		yield return new WaitForSeconds (0.1f);
		if (soSanhChiModel != null) {
			for (int j=0; j<soSanhChiModel.actions.Length; j++)
			{
				PlayerViewTLMN targetPlayerView = FindPlayerView (soSanhChiModel.actions [j].targetPlayer);
				PlayerViewTLMN sourcePlayerView = FindPlayerView (soSanhChiModel.actions [j].sourcePlayer);
				if (targetPlayerView != null) {
					PlayerMauBinh01 player = targetPlayerView.player as PlayerMauBinh01;
					player.point += soSanhChiModel.actions[j].point;
					if(soSanhChiModel.actions[j].isSapHam)
					{
						player.isThangSapHam = true;
					}
				}
				if (sourcePlayerView != null) {
					PlayerMauBinh01 player = sourcePlayerView.player as PlayerMauBinh01;
					player.point -= soSanhChiModel.actions[j].point;
					if(soSanhChiModel.actions[j].isSapHam)
					{
						player.isThuaSapHam = true;
					}
				}
			}

			for (int i=0; i<this.playerView.Length; i++) {
				if (this.playerView [i].btnInfo.gameObject.activeInHierarchy && this.playerView [i].player != null && this.playerView [i].player.playerCards.Count > 0) {
					if(this.playerView[i].objXepXong != null)
					{
						this.playerView[i].objXepXong.SetActive(false);
					}
					
					PlayerMauBinh01 player = this.playerView [i].player as PlayerMauBinh01;
					// For example, with betRoom 100 and point -3, moneyEx is -300 and objSubMoney
					// is shown. A point of zero uses objAddMoney.
					long moneyEx = Singleton<GameManager>.Instance.betRoom * player.point;
					string txtMoney = moneyEx > 0 ? "+" + Utility.Convert.Chip (moneyEx) : Utility.Convert.Chip (moneyEx);
					if (player.point >= 0) {
						this.playerView [i].objAddMoney.gameObject.SetActive (true);
						this.playerView [i].objAddMoney.gameObject.GetComponentInChildren<Text> ().text = txtMoney;
						StartCoroutine (ShowObjectWithTime (this.playerView [i].objAddMoney, soSanhChiModel.time));
						Vector3 v = this.playerView [i].objAddMoney.gameObject.transform.localPosition;
						// The label for the local player moves up 70 for each chi index. Labels
						// for others stay at the base height.
						this.playerView [i].objAddMoney.gameObject.transform.localPosition = new Vector3 (v.x, this.playerView [i].posyLblResult + (index * ((currentPlayer != null && player.playerInfo.username.Equals (currentPlayer.playerInfo.username)) ? 70 : 0)), v.z);
					} else {
						this.playerView [i].objSubMoney.gameObject.SetActive (true);
						this.playerView [i].objSubMoney.gameObject.GetComponentInChildren<Text> ().text = txtMoney;
						StartCoroutine (ShowObjectWithTime (this.playerView [i].objSubMoney, soSanhChiModel.time));
						Vector3 v = this.playerView [i].objSubMoney.gameObject.transform.localPosition;
						this.playerView [i].objSubMoney.gameObject.transform.localPosition = new Vector3 (v.x, this.playerView [i].posyLblResult + (index * ((currentPlayer != null && player.playerInfo.username.Equals (currentPlayer.playerInfo.username)) ? 70 : 0)), v.z);
					}
					// point is added to totalPoint and reset, so the next chi starts again from
					// zero.
					player.totalPoint += player.point;
					player.point = 0;
				}
			}
			
			for (int j=0; j<soSanhChiModel.players.Length; j++)
			{
				PlayerViewTLMN playerView = FindPlayerView (soSanhChiModel.players [j].userName);
				
				if (playerView != null && playerView.btnInfo.gameObject.activeInHierarchy) 
				{
					PlayerMauBinh01 player = playerView.player as PlayerMauBinh01;
					if(currentPlayer != null && !player.playerInfo.username.Equals(currentPlayer.playerInfo.username))
					{
						for (int i = 0; i < soSanhChiModel.players[j].hand.Bytes.Length; i++) {
							// Cards for chi index begin at position index*5.
							MauBinhCard card = player.playerCards [i + (index*5)] as MauBinhCard;
							card.SetID (soSanhChiModel.players [j].hand.Bytes [i]);
						}
					}

					// Players already shown as BinhLung or with a special hand are skipped,
					// because their hand was revealed whole.
					if(!player.isBinhLung && !player.isMauThau && player.playerCards.Count > 0){
						ShowCardsResult (player, soSanhChiModel.players[j].hand.Bytes, index);
						string txtChi = string.Empty;
						string type = soSanhChiModel.players[j].type;
						// A chi suffix is added to the label only for certain hand types in each
						// chi.
						if (index == 0) {
							if(type.Equals("Tứ quý") || type.Equals("Thùng phá sảnh")){
								txtChi = " chi 1";
							}
						} else if(index == 1){
							if(type.Equals("Tứ quý") || type.Equals("Thùng phá sảnh") || type.Equals("Cù lũ")){
								txtChi = " chi 2";
							}
						} else {
							if(type.Equals("Sám")){
								txtChi = " chi 3";
							}
						}
						playerView.lblResult.text = soSanhChiModel.players[j].type  + txtChi;
						playerView.lblResult.gameObject.SetActive(true);
						Vector3 v = playerView.lblResult.gameObject.transform.localPosition;
						playerView.lblResult.gameObject.transform.localPosition = new Vector3(v.x,playerView.posyLblResult + (index*((currentPlayer != null && player.playerInfo.username.Equals(currentPlayer.playerInfo.username))?70:45)),v.z);
						StartCoroutine(ShowObjectWithTime(playerView.lblResult.gameObject,soSanhChiModel.time));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The delay uses integer division. For example, time 3000 waits 2 s and time 2500 waits 1 s.
	/// </summary>
	IEnumerator ShowObjectWithTime(GameObject obj,long time)
	{
		yield return new WaitForSeconds(time/1000 -1);
		obj.SetActive (false);
	}

	/// <summary>
	/// Reveals the cards of chi index. For index 1 and 2, all cards first get the show effect and
	/// are locked. Each id in cards is then matched against the first card from position index*5
	/// onward whose id modulo 52 is equal, so values in cards must already be in the range 0–51.
	/// </summary>
	void ShowCardsResult(PlayerMauBinh01 player,byte[] cards,int index)
	{
		if (index != 0) {
			for(int j = 0; j < player.playerCards.Count; j++){
				if(player.playerCards[j] != null && player.playerCards[j].gameObj != null){
					(player.playerCards[j].gameObj.GetComponent<CardMauBinhTexture> () as CardMauBinhTexture).SetEffectShowCard();
					(player.playerCards[j].gameObj.GetComponent<CardMauBinhTexture> () as CardMauBinhTexture).SetCanActive(false);
				}
			}
		}
		if (currentPlayer != null && currentPlayer == player) {
			for(int j = 0; j < player.playerCards.Count; j++){
				(player.playerCards[j].gameObj.GetComponent<CardMauBinhTexture> () as CardMauBinhTexture).SetEffectShowCard();
			}
		}
		for (int i = 0; i < cards.Length; i++) {
			for(int j = 0 + (index*5); j < player.playerCards.Count; j++){
				if(cards[i] == player.playerCards[j].cardId%52){
					GameObject cardGameObj = player.playerCards[j].gameObj;
					if(cardGameObj != null)
						cardGameObj.GetComponent<CardMauBinhTexture>().OnShowCard(cards[i],j,index);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The empty override means the base class's version does not run here.
	/// </summary>
	public override void ShowCardFinish(SummaryTLMN model)
	{
	}

	/// <summary>
	/// Clears the seat of a player who left: hides its markers, destroys and clears its cards and
	/// frees the slot. If only one player is left in the room, the local player becomes master and
	/// the start countdown is hidden.
	/// </summary>
	public override void RemoveSlot(IPlayer player)
	{
		for (int i=0;i<playerView.Length;i++)
		{
			if(playerView[i].btnInfo.isActiveAndEnabled && playerView[i].player.playerInfo.username == player.playerInfo.username)
			{
				PlayerViewTLMN slotRemove = playerView[i];
				slotRemove.btnInfo.gameObject.SetActive(false);
				slotRemove.btnInvite.gameObject.SetActive(true);
				slotRemove.imgCardBlack.gameObject.SetActive(false);
				if(slotRemove.player.playerCards!=null)
				{
					foreach (ICard c in slotRemove.player.playerCards)
					{
						if(c!=null && c.gameObj!=null)
						{
							c.gameObj.SetActive(false);
							GameObject.Destroy(c.gameObj);
						}
					}

				}
				slotRemove.objMauThau.SetActive(false);
				slotRemove.objBinhLung.SetActive(false);
				slotRemove.objSapHam.SetActive(false);
				slotRemove.objSubMoney.SetActive(false);
				slotRemove.objAddMoney.SetActive(false);
				slotRemove.objXepXong.SetActive(false);
				slotRemove.iconResult[0].gameObject.SetActive(false);
				slotRemove.iconResult[1].gameObject.SetActive(false);

				slotRemove.player.playerCards.Clear();
				slotRemove.PlayerUp();
				Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
			}
		}

		if (GamePlayMauBinhManager.Instance.playersInRoom.Count == 1 && currentPlayer != null) {
			UpdateMaster (currentPlayer);
			currentPlayer.SetMaster ();
			if (timeStart.activeSelf) {
				btnStart.gameObject.SetActive(false);
				timeStart.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Ends the round display for each summary entry. Card states are reverted, sap ham is shown
	/// for a player who lost one, and one marker shows the net money: iconResult[1] for a gain,
	/// iconResult[0] for a loss and imgHoa for zero.
	/// </summary>
	public void ShowEfectWin(ResultMauBinhModel model)
	{
		if (model != null) {
			for (int i = 0; i < model.result.summary.Length; i++) {
				PlayerViewTLMN playerView = FindPlayerView(model.result.summary[i].userName);
				if(playerView != null)
				{
					PlayerMauBinh01 player = playerView.player as PlayerMauBinh01;
					if(player != null)
					{
						if(player.playerCards != null)
						{
							for(int j = 0; j < player.playerCards.Count; j++){
								if(player.playerCards[j].gameObj != null)
								{
									player.playerCards[j].gameObj.GetComponent<CardMauBinhTexture>().RevertState();
								}
							}
						}

						if(player.isThuaSapHam)
						{
							playerView.objSapHam.SetActive(true);
						}

						long moneyEx = model.result.summary[i].moneyExchange;
						string txtMoney = moneyEx > 0 ? "+" + Utility.Convert.Chip (moneyEx) : Utility.Convert.Chip (moneyEx);
						if(model.result.summary[i].moneyExchange > 0)
						{
							playerView.iconResult[1].gameObject.SetActive(true);
							playerView.iconResult[1].gameObject.GetComponentInChildren<Text>().text = txtMoney; 
							StartCoroutine (ShowObjectWithTime (playerView.iconResult[1].gameObject, model.time));
						}else if(model.result.summary[i].moneyExchange < 0)
						{
							playerView.iconResult[0].gameObject.SetActive(true);
							playerView.iconResult[0].gameObject.GetComponentInChildren<Text>().text = txtMoney; 
							StartCoroutine (ShowObjectWithTime (playerView.iconResult[0].gameObject, model.time));	
						}else
						{
							playerView.imgHoa.gameObject.SetActive(true);
							StartCoroutine (ShowObjectWithTime (playerView.imgHoa.gameObject, model.time));
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Deals again after a game update. States 1 and 2 add nothing. States 6 to 10 show the
	/// warning. Any other state turns swapping back on and deals to every shown player with a
	/// non-empty hand.
	/// </summary>
	public override void HandUpdateGame(UpdateGameModel model)
	{
		base.HandUpdateGame (model);
		if (model.gameState != "1" && model.gameState != "2") {
			if (model.gameState != "6" && model.gameState != "7" && model.gameState != "8" && model.gameState != "9" && model.gameState != "10") {
				IsSwap = true;
				onSwapWhenClickedCard = false;
				for (int i = 0; i < model.players.Length; i++) {
					if (model.players [i].handSize > 0) {
						PlayerViewTLMN playerView = FindPlayerView (model.players [i].userName);
						if (playerView != null && playerView.btnInfo.gameObject.activeInHierarchy && currentPlayer != null) {
							ShowDealCards ((PlayerMauBinh01)playerView.player, playerView.portCard, !(playerView.player.playerInfo.username.Equals(currentPlayer.playerInfo.username)));
						}
					}
				}
			} else {
				objWarning.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Drops the selection and then finishes the first card found being dragged or clicked. A
	/// dragged card gets its end-drag run while briefly enabled. A clicked card at sibling index 7
	/// or below gets the show effect. Only one card is handled.
	/// </summary>
	void RemoveCardOnClickDrargWhenFinish()
	{
		this.OnClearCardOnClick();
		if (currentPlayer != null) {
			for (int i = 0; i < currentPlayer.playerCards.Count; i++) {
				if(currentPlayer.playerCards[i].gameObj.GetComponent<CardMauBinhTexture>().IsDrag())
				{
					currentPlayer.playerCards[i].gameObj.GetComponent<CardMauBinhTexture>().SetCanActive(true);
					currentPlayer.playerCards[i].gameObj.GetComponent<CardMauBinhTexture>().OnEndDrag();
					currentPlayer.playerCards[i].gameObj.GetComponent<CardMauBinhTexture>().SetCanActive(false);
					return;
				}else if(currentPlayer.playerCards[i].gameObj.GetComponent<CardMauBinhTexture>().IsClick())
				{
					if(currentPlayer.playerCards[i].gameObj.transform.GetSiblingIndex() <= 7)
					{
						currentPlayer.playerCards[i].gameObj.GetComponent<CardMauBinhTexture>().SetEffectShowCard ();
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Moves every seat's cards into the result layout once per finished round. indexcard restarts
	/// at 13 for each seat, so the first child gets 12. Local cards use offset (-100, 0) with
	/// spacings 50 and 70. Other seats use 0.3 s, spacings 30 and 45 and a per-seat offset, for
	/// example (-50, 50) for seat 3.
	/// </summary>
	void SetUpBeginShowCardsResult()
	{
		this.RemoveCardOnClickDrargWhenFinish();
		this.didShowOnFinish = true;
		int indexcard = 13;
		float posx=0,posy=0;
		for (int i = 0; i < this.playerView.Length; i++) {
			indexcard = 13;
			// posx and posy are set only for seats 1 to 3, so seat 0 uses (0, 0).
			if(i == 0){
			} else if(i == 1){
				posx = -100f;
			} else if(i == 2){
				posx = -50f;
				posy = -80f;
			} else if(i == 3){
				posx = -50f;
				posy = 50f;
			}
			if(currentPlayer != null && playerView[i].player == currentPlayer){
				foreach (Transform card in playerView[i].portCard.transform) {
					indexcard--;
					card.gameObject.GetComponent<CardMauBinhTexture>().MoveCardResult(0.4f,0.01f,-100f,0,indexcard,50f,70f);
				}
			}else {
				foreach (Transform card in playerView[i].portCard.transform) {
					indexcard--;
					card.gameObject.GetComponent<CardMauBinhTexture>().MoveCardResult(0.3f,0.01f,posx,posy,indexcard,30f,45f);
				}
			}
		}
	}
}
