/*
 * On start, widens a GridLayoutGroup's horizontal spacing when the main camera is wider than
 * 960:640. For example, at aspect 1.778 the value temp is 0.278, so x spacing 10 becomes about
 * 15.8.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoResizeSpaceGridView : MonoBehaviour {

    int width = 960;
    int height = 640;
    float count;

	void Start () {
        if (Camera.main.aspect > (float)width / height)
        {
            Vector2 cellSize = gameObject.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 spaceWidth = gameObject.GetComponent<GridLayoutGroup>().spacing;
            float temp = (Camera.main.aspect - (float)width / height);
            gameObject.GetComponent<GridLayoutGroup>().spacing = new Vector2((temp + 1.3f) * spaceWidth.x, spaceWidth.y);
        }
	}

	void Update () {
	
	}
}
