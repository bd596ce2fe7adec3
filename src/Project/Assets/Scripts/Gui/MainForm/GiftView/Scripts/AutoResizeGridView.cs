/*
 * At Start, widens a GridLayoutGroup when the main camera is wider than 960:640 (aspect 1.5),
 * scaling the cell width and/or the horizontal spacing as the two flags choose. It then switches
 * the ContentSizeFitter to MinSize when there are more children than the configured limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoResizeGridView : MonoBehaviour {
	public bool resizeSpace;
	public bool resizeSize;
	/// <summary>
	/// The child count above which the horizontal fit becomes MinSize.
	/// </summary>
	public int so_luong_toi_da_xuat_hien;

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

		if (this.gameObject.transform.childCount > so_luong_toi_da_xuat_hien)
		{
			this.gameObject.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.MinSize;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResizeWitdhSpace()
	{
		if (Camera.main.aspect > (float)width / height)
		{
			Vector2 spacing = this.gameObject.GetComponent<GridLayoutGroup>().spacing;
			// For a 16:9 screen (aspect about 1.778) the change is about 0.278, so spacing.x is
			// multiplied by about 1.278.
			float changeSize = Camera.main.aspect - (float)width / (float)height;
			this.gameObject.GetComponent<GridLayoutGroup>().spacing = new Vector2((changeSize + 1) * spacing.x, spacing.y);
		}
	}
	void ResizeWidthSize()
	{
		if (Camera.main.aspect > (float)width / height)
		{
			Vector2 cellSize = this.gameObject.GetComponent<GridLayoutGroup>().cellSize;
			// This change is relative: (1.778 − 1.5) / 1.5 ≈ 0.185, so on 16:9 the cell width
			// grows by about 18.5%.
			float changeSize = (Camera.main.aspect - (float)width / (float)height) / ((float)width / (float)height);
			this.gameObject.GetComponent<GridLayoutGroup>().cellSize = new Vector2((changeSize + 1) * cellSize.x, cellSize.y);
		}
	}
}
