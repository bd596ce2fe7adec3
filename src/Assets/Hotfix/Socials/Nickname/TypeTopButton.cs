using UnityEngine;
using UnityEngine.UI;

public class TypeTopButton : MonoBehaviour
{
	public Text txtName;
	TopType type;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetData (TopType type)
	{
		this.type = type;
		txtName.text = Utility.Convert.ChangeTextToCurrentMoney (type.name);

	}
}
