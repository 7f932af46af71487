/*
 * Shows an error popup. The static ShowMessage finds the scene's GUIErrorMessage and fills the
 * body and head texts. The commit button is enabled only when a message name is passed, and that
 * name is stored on the button's GUISimpleBroadcastMessage. Start hides the popup.
 */
using UnityEngine;

public class GUIErrorMessage : MonoBehaviour{
	#region Error message texts
	public const string RU_CHECK_CONNECTION_TEXT ="ПРОВЕРЬТЕ ВАШЕ ИНТЕРНЕТ-СОЕДИНЕНИЕ";
	public const string EN_CHECK_CONNECTION_TEXT = "CHECK YOUR INTERNET CONNECTION";
	public const string RU_ERROR_HEAD = "ОШИБКА";
	public const string EN_ERROR_HEAD = "ERROR";
	#endregion
	public tk2dTextMesh text;
	public tk2dTextMesh head;
	public UnityEngine.GameObject message;
	public ButtonColorControler commit;
	#region Unity Life Cycle
	void Start () {
		Initialize ();
		HideMessage ();
	}
	#endregion
	#region Main methods
	public static void ShowMessage(string errorText,string errorHead="", string sendMsg ="") {
		// Needs a GUIErrorMessage in the scene; FindObjectOfType returns null otherwise.
		UnityEngine.Object.FindObjectOfType<GUIErrorMessage>().Msg (errorText,errorHead,sendMsg);
	}
	void Msg(string msg, string hd,string sendMsg =""){
		message.SetActive (true);
		// A leading '%' keeps the text as written, while "abc" becomes "ABC"; the length check
		// lets empty text through without indexing.
		text.text = msg.Length > 0 && msg[0]=='%'? msg : msg.ToUpper();
		head.text = hd.Length > 0 && hd[0]=='%'? hd : hd.ToUpper();
		commit.SetMe (sendMsg != string.Empty);
		commit.GetComponent<GUISimpleBroadcastMessage> ().message = sendMsg;
	}
	void HideMessage(){
		message.SetActive (false);

	}
	void Initialize(){
	}
	#endregion
}
