/*
 * Replaces the GridLayoutGroup cell size and spacing with inspector-set values once, at start, and
 * only on screens wider than 960 pixels. For example, at 1280 wide both values are replaced, while
 * at 960 the authored layout stays. Each part is switched on by its own flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoResizeItemInScrollview : MonoBehaviour {
	public bool resizeSpace;
	public bool resizeSize;
	public int widthSpace;
	public int heightSpare;
	public int widthSize;
	public int heightSize;

	private int width = 960;
	private int height = 640;

	// Use this for initialization
	void Start ()
	{
		if(resizeSize)
		{
			ResizeWidthSize();
		}
		if(resizeSpace)
		{
			ResizeWitdhSpace();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResizeWitdhSpace()
	{
		if (Screen.width > width)
		{
			this.gameObject.GetComponent<GridLayoutGroup>().spacing = new Vector2(widthSpace, heightSpare);
		}
	}
	void ResizeWidthSize()
	{
		if (Screen.width > width)
		{
			this.gameObject.GetComponent<GridLayoutGroup>().cellSize = new Vector2(widthSize, heightSize);
		}
	}
}
