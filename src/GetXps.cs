/*
 * Shows the saved XPS count, 0 if unset, as "count/Value" in a UI text whenever the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetXps : MonoBehaviour {

	public Text m_Text;
	int Xps;
	public int Value = 100;

	void OnEnable () {
		UpdateIt();
	}
	
	public void UpdateIt(){
		Xps = PlayerPrefs.GetInt("XPS",0);
		UpdateXpsText();
	}
	public void UpdateXpsText(){
		m_Text.text = Xps.ToString() + "/" + Value.ToString();
	}

}
