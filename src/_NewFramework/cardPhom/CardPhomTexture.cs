/*
 * Drives one card in a hand. A click raises or lowers it, a click while another card is raised
 * swaps the two, dropping a dragged card on another asks the view to swap them, and a looping
 * arrow marks a card that can be taken. The GamePlayPhomView on the canvas found in Start supplies
 * the current action type and receives selections and swaps. _isActive gates input: it is cleared
 * when a move tween starts and set again by that tween's completion callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CardPhomTexture : CardTexture 
{
	public GameObject hoverAn;
	public GameObject hoverGui;
	public GameObject arrow;
	public GameObject hoverCanAn;
	public GameObject hoverDrag;
	public bool TestGame = false;
	/// <summary>
	/// Set by the arrow effect; such a card ignores clicks and drags and cannot become a drop
	/// target.
	/// </summary>
	bool _inDeactive;
	bool _isActive;
	bool _isClicked;
	byte _idCard;
	/// <summary>
	/// Resting position that lowering, a cancelled drag and a swap return to.
	/// </summary>
	Vector3 _posBegin;
	GameObject canvasOb;
	bool _isDrag;
	/// <summary>
	/// Card currently under the dragged card; it becomes the swap target on release.
	/// </summary>
	GameObject _obSwap;
	/// <summary>
	/// Sibling order to restore after a drag moves the card to the top.
	/// </summary>
	int _indexSibling;
	public bool inDeactive
	{
		get{ return _inDeactive;}
		set{ _inDeactive = value;}
	}
	public bool isActive
	{
		get{ return _isActive;}
		set{ _isActive = value;}
	}
	public bool isClicked
	{
		get{ return _isClicked;}
		set{ _isClicked = value;}
	}
	public Vector3 posBegin
	{
		get{ return _posBegin;}
		set{ _posBegin = value;}
	}
	public byte idCard
	{
		get{ return _idCard;}
		set{ _idCard = value;}
	}
	public bool isDrag
	{
		get{ return _isDrag;}
		set{ _isDrag = value;}
	}
	public GameObject obSwap
	{
		get{ return _obSwap;}
		set{ _obSwap = value;}
	}
	public int indexSibling
	{
		get{ return _indexSibling;}
		set{ _indexSibling = value;}
	}

	// Use this for initialization

	void Awake()
	{
		_isActive = false;
		_isDrag = false;
		isClicked = false;
		obSwap = null;
		// Overwritten with the card's real position in Start.
		_posBegin = Vector3.one;
		GetComponent<Button> ().onClick.AddListener (() =>
		{
			OnClickCard ();
		});
		// Cards start inactive and accept input only after a tween callback or outside code sets
		// isActive.
		arrow.SetActive (false);
	}
	public override void Start () 
	{
		if (!canvasOb) 
		{
			// Click handlers use canvasOb without a null check, so they rely on this lookup having
			// succeeded.
			canvasOb = GameObject.Find (PhomUtils.NAME_PHOM_CANVAS);
		}
		posBegin = transform.position;
		indexSibling = transform.GetSiblingIndex ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Inspector toggle that runs the arrow effect once and then resets itself.
		if (TestGame) 
		{
			TestGame = false;
			OnEffectCanTakeCard();
		}
	}
	void OnCompleteMoveDeal()
	{
		indexSibling = transform.GetSiblingIndex ();
		_posBegin = transform.position;
		isActive = false;
	}
	public void MoveCardTo(Vector3 posTo)
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", posTo, "time", 0.2f)); 
	}
	public void SwapPosOtherObject(GameObject other)
	{
		MoveCardTo (other.transform.position);
	}
	void OnClickCard()
	{
		if (_inDeactive || !_isActive || isDrag) 
		{
			return;
		}
		// In sent mode this reports the card to the view using its raised state from before the
		// toggle below.
		HandleWhenSentCard ();
		if (isClicked) {			
			isClicked = false;
			canvasOb.GetComponent<GamePlayPhomView> ().OnSwitchBtnXepLai (false);
			HandleOnClick();			
		}
		else 
		{
			// A card that is not raised first tries to swap with a raised sibling, and it is
			// raised itself only when no swap starts.
			if (!OnSwapOtherCardClicked())
			{
				isClicked = true;
				canvasOb.GetComponent<GamePlayPhomView> ().OnSwitchBtnXepLai (true);
				HandleOnClick();
			}
		}
	}
	public void OnDragBeginCard()
	{
		// Dragging is refused in these action states; with no canvas the action reads as PAT_None,
		// so dragging is refused then too.
		if (GetActionCanvas () == PhomActionType.PAT_None || GetActionCanvas () == PhomActionType.PAT_Sent ||
			GetActionCanvas () == PhomActionType.PAT_PickCard || GetActionCanvas () == PhomActionType.PAT_ShowOff ||GetActionCanvas () == PhomActionType.PAT_AutoShowOff)
		{
			return;
		}
		if (inDeactive || !isActive || isClicked) 
		{
			return;
		}
		if (canvasOb) 
		{
			canvasOb.GetComponent<GamePlayPhomView> ().OnClearCardClicked ();
		}
		gameObject.transform.position = Input.mousePosition;
		// Screen-space pointer coordinates are assigned directly as the world position, then z is
		// flattened to 0.
		gameObject.transform.position = new Vector3 (transform.position.x,transform.position.y,0);
		isDrag = true;
		SetEffectDragCard (isDrag);
		// 2D trigger callbacks need a Rigidbody2D, so a dynamic body with zero gravity is added.
		// It lets the stay and exit callbacks detect other cards without the card falling.
		GetComponent<BoxCollider2D> ().isTrigger = true;
		if (gameObject.GetComponent<Rigidbody2D> ()) 
		{
			return;
		}
		gameObject.AddComponent<Rigidbody2D> ();
		GetComponent<Rigidbody2D> ().isKinematic = false;
		GetComponent<Rigidbody2D> ().gravityScale = 0;
	}
	public void OnDragEndCard()
	{
		if (inDeactive || !isActive || isClicked) 
		{
			return;
		}
		isDrag = false;
		GetComponent<BoxCollider2D> ().isTrigger = false;
		// Without a body the drag never got as far as setting one up, so there is nothing to undo.
		if (!gameObject.GetComponent<Rigidbody2D> ()) 
		{
			return;
		}
		GetComponent<Rigidbody2D> ().isKinematic = false;
		Destroy(gameObject.GetComponent<Rigidbody2D> ());
		// When a target is under the card, the view is asked to swap and the fade and position are
		// not reset here; otherwise the card snaps back.
		if (obSwap) 
		{
			OnSwapCardWhenDrag (obSwap);
		}
		else 
		{
			SetEffectDragCard (isDrag);
		}
	}
	/// <summary>
	/// The card first jumps to its start point, either resting or raised by DELTA_Y_CLICKED, and
	/// tweens to the other one in 0.1 seconds. The current _isClicked value is handed to
	/// OnCompleteClicked, which turns input back on.
	/// </summary>
	public void HandleOnClick()
	{
		if (_isClicked)
		{
			_isActive = false; 
			transform.position = _posBegin;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (_posBegin.x, _posBegin.y+ PhomUtils.DELTA_Y_CLICKED, 0f), "time", 0.1f, "oncomplete", "OnCompleteClicked", "oncompleteparams", _isClicked)); 
		}
		else 
		{
			_isActive = false; 
			transform.position = new Vector3(_posBegin.x, _posBegin.y + PhomUtils.DELTA_Y_CLICKED, 0f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", _posBegin, "time", 0.1f, "oncomplete", "OnCompleteClicked", "oncompleteparams", _isClicked));
		}
	}
	public void OnCompleteClicked(bool IsClicked)
	{
		_isActive = true;
		_isClicked = IsClicked;
		indexSibling = transform.GetSiblingIndex ();
		// During card picking the card stays locked after it settles.
		if (canvasOb.GetComponent<GamePlayPhomView> ().ActionRequest == PhomActionType.PAT_PickCard)
		{
			_isActive = false;
		}
	}
	/// <summary>
	/// Returns true once a swap with the first raised sibling starts. The resting positions are
	/// exchanged at once, and this card tweens in 0.18 seconds while the other takes 0.2 seconds.
	/// Because the slower tween's callback runs on this card, sibling order and input for both
	/// cards are restored only after both have finished moving.
	/// </summary>
	bool OnSwapOtherCardClicked()
	{
		if (GetActionCanvas () == PhomActionType.PAT_PickCard || GetActionCanvas() == PhomActionType.PAT_ShowOff
			|| GetActionCanvas() == PhomActionType.PAT_Sent) 
		{
			return false;
		}
		foreach (Transform child in transform.parent) 
		{
			if (!child.GetComponent<CardPhomTexture> () || child == transform)
			{
				continue;
			}
			if (child.GetComponent<CardPhomTexture> ().isClicked) 
			{
				child.GetComponent<CardPhomTexture> ().isClicked = false;
				// The raised card drops to its resting spot before it moves, so the swap travels
				// between resting positions.
				child.transform.position = child.GetComponent<CardPhomTexture> ().posBegin;
				Vector3 posTemp = _posBegin;
				_posBegin = child.GetComponent<CardPhomTexture> ().posBegin;
				child.GetComponent<CardPhomTexture> ().posBegin = posTemp;
				child.GetComponent<CardPhomTexture> ().isActive = false;
				canvasOb.GetComponent<GamePlayPhomView> ().OnSwap2Card (idCard, child.GetComponent<CardPhomTexture> ().idCard);
				_isActive = false;
				iTween.MoveTo (gameObject, iTween.Hash ("position", child.position, "time", 0.18f));
				// The other card's sibling index goes first and is applied to this card in
				// OnCompleteSwapCards, so the two cards also exchange draw order.
				iTween.MoveTo (child.gameObject, iTween.Hash ("position", gameObject.transform.position, "time", 0.2f, "oncomplete", "OnCompleteSwapCards", 
					"oncompletetarget", gameObject, "oncompleteparams", new object[]{child.transform.GetSiblingIndex(), transform.GetSiblingIndex(), child}));
				return true;
			}
		}
		return false;
	}
	IEnumerator DelayToHandle(float dt ,System.Action onComplete)
	{
		yield return new WaitForSeconds (dt);
		onComplete ();
	}
	/// <summary>
	/// Expects {float scale, float time, Transform parent}. With time 0.5, the scale tween takes
	/// 0.45 seconds and the wait 0.46 seconds; the siblings under the old parent are then
	/// reactivated before the card is reparented.
	/// </summary>
	IEnumerator MoveScaleCardToDanh(object[] ob)
	{
		float scale = (float)ob [0];
		float timeMove = (float)ob [1];
		Transform parent = (Transform)ob [2];
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3(scale ,scale, 0f), "time", timeMove - 0.05f));
		yield return new WaitForSeconds (timeMove - 0.04f);
		SetActiveAllCards (true);
		transform.parent = parent;
	}
	void SetActiveAllCards(bool x)
	{
		foreach (Transform child in transform.parent) 
		{
			if (!child.GetComponent<CardPhomTexture> () || child == transform)
			{
				continue;
			}
			child.GetComponent<CardPhomTexture> ().isActive = x;
		}
	}
	/// <summary>
	/// Restarts itself through the arrow tween's oncomplete. Each pass puts the arrow SPACE_Y_ARROW
	/// above the card, moves it down to 0.75 of that height over TIME_ARROW, and shows hoverCanAn
	/// for half that time. The first pass also marks the card inDeactive.
	/// </summary>
	public void OnEffectCanTakeCard()
	{
		if (!arrow) 
		{
			return;
		}
		if (!arrow.activeSelf)
		{
			arrow.SetActive (true);
			_inDeactive = true;
		}
		StartCoroutine (EffectHoverCanAn ());
		arrow.transform.position = new Vector3 (transform.position.x, transform.position.y + PhomUtils.SPACE_Y_ARROW, 0f);
		iTween.MoveTo (arrow, iTween.Hash ("y", transform.position.y + PhomUtils.SPACE_Y_ARROW * 0.75f, "time", PhomUtils.TIME_ARROW, "oncomplete", 
			"OnEffectCanTakeCard", "oncompletetarget", gameObject));
	}
	IEnumerator EffectHoverCanAn()
	{
		hoverCanAn.SetActive (true);
		yield return new WaitForSeconds (PhomUtils.TIME_ARROW / 2);
		hoverCanAn.SetActive (false);
	}
	/// <summary>
	/// Receives {int for this card, int for the other card, the other Transform} from the swap
	/// tween.
	/// </summary>
	void OnCompleteSwapCards(object[] ob)
	{
		int siblingC = (int)ob [0];
		int siblingSwap = (int)ob [1];
		Transform swap = (Transform)ob [2];
		transform.SetSiblingIndex (siblingC);
		swap.SetSiblingIndex (siblingSwap);
		_isActive = true;
		swap.GetComponent<CardPhomTexture> ().isActive = true;
		canvasOb.GetComponent<GamePlayPhomView> ().OnSwitchBtnXepLai (false);
	}
	public void ReaddListenerClick()
	{
		GetComponent<Button> ().onClick.AddListener (() =>
		{
			OnClickCard ();
		});
	}
	void HandleWhenSentCard()
	{
		// Runs only when the view is waiting for a sent card. A card that is not yet raised clears
		// the other selections before its id and state are reported.
		if (canvasOb.GetComponent<GamePlayPhomView> ().ActionRequest != PhomActionType.PAT_Sent) 
		{
			return;
		}
		if (!isClicked) 
		{
			canvasOb.GetComponent<GamePlayPhomView> ().OnClearCardClicked ();
		}
		canvasOb.GetComponent<GamePlayPhomView> ().SwitchCardSentCard (idCard, isClicked);
	}
	void SetEffectDragCard(bool IsDrag)
	{
		if (IsDrag) 
		{
			// Moves the card to the end of the sibling list so it draws over the other cards while
			// it is dragged.
			transform.SetSiblingIndex (99);
			SetOpacityFade (PhomUtils.FADED_ONDRAG_CARD);

		}
		else 
		{
			transform.SetSiblingIndex (indexSibling);
			transform.position = posBegin;
			SetOpacityFade (1f);
			// Reads the index back because the restored index can shift if siblings were reordered
			// during the drag.
			indexSibling = transform.GetSiblingIndex ();
			if (obSwap) 
			{
				obSwap.GetComponent<CardPhomTexture> ().HoverDraged (false);
			}
		}
	}
	void SetOpacityFade(float value)
	{
		if (!GetComponent<Image> ()) 
		{
			return;
		}
		Color c = GetComponent<Image> ().color;
		c.a = value;
		GetComponent<Image> ().color = c;
	}
	void OnTriggerEnter2D(Collider2D other) 
	{

	}
	void OnTriggerExit2D(Collider2D other) 
	{
		// Leaving any trigger drops the current target, even when the collider that left is a
		// different one.
		if (isDrag && obSwap) 
		{
			obSwap.GetComponent<CardPhomTexture> ().HoverDraged (false);
			obSwap = null;
		}
	}
	void OnTriggerStay2D(Collider2D other) 
	{
		// Only active cards that are not marked can become targets. The most recent card in
		// contact replaces the earlier one and clears its hover.
		if (other.GetComponent<CardPhomTexture> ())
		{
			if (other.GetComponent<CardPhomTexture> ().inDeactive || !other.GetComponent<CardPhomTexture> ().isActive) 
			{
				return;
			}
		}
		else 
		{
			return;
		}
		if (isDrag) 
		{
			if (obSwap && obSwap != other.gameObject) 
			{
				obSwap.GetComponent<CardPhomTexture> ().HoverDraged (false);
			}
			obSwap = other.gameObject;
			obSwap.GetComponent<CardPhomTexture> ().HoverDraged (true);
		}
	}

	public void HoverDraged(bool DidDrag)
	{
		if (DidDrag) 
		{
			hoverDrag.SetActive (true);
			GetComponent<Image> ().color = PhomUtils.COLOR_HOVER_DRAG;
		}
		else 
		{
			hoverDrag.SetActive (false);
			GetComponent<Image> ().color = Color.white;
		}
	}
	void OnSwapCardWhenDrag(GameObject other)
	{
		if (!other || !canvasOb) 
		{
			return;
		}
		// The dragged card's id goes first and the target's id second.
		canvasOb.GetComponent<GamePlayPhomView> ().OnDragCardSwap (idCard, other.GetComponent<CardPhomTexture> ().idCard);
		other = null;
	}
	PhomActionType GetActionCanvas()
	{
		if (!canvasOb) 
		{
			return PhomActionType.PAT_None;
		}
		return canvasOb.GetComponent<GamePlayPhomView> ().ActionRequest;
	}
}
