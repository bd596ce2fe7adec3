/*
 * Row that shows an id and its code, running Utility.ChangeFrontInObject on itself when it wakes.
 */
using UnityEngine;
using UnityEngine.UI;
public class ViewCodeItem : MonoBehaviour
{
	public Text lblID;
	public Text lblCode;
	void Awake()
	{
		Utility.ChangeFrontInObject (gameObject);
	}
	public void SetData(int id, string code)
	{
		lblID.text = id.ToString ();
		lblCode.text = code;
	}
}
