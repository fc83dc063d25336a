/*
 * Sets Ezequiel's IsTalking flag and turns him toward DummyDirFinEzequiel while a conversation
 * shows. When the conversation ends, it clears the flag and turns him back toward
 * DummyDirIniEzequiel, using script commands.
 */
using UnityEngine;

public class AI_E05_Ezequiel : MonoBehaviour {
	
	private bool m_bTurnDone;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(MAUDialogManager.Instance.IsShowingConversation){
			// m_bTurnDone makes each set of commands run once per conversation rather than every
			// frame.
			if(!m_bTurnDone)
			{
				MAUScriptEngine.Instance.ExecuteScript("SETANIMPARAMETER_BOOL(\"Ezequiel\",\"IsTalking\",\"True\");");
				MAUScriptEngine.Instance.ExecuteScript("CHARACTER_ROTATETOWARDS(\"Ezequiel\",\"DummyDirFinEzequiel\");");
				MAUScriptEngine.Instance.ExecuteScript("WAITFORSECONDS(1.0);");
				m_bTurnDone = true;
			}
		}
		else{
			if(m_bTurnDone)
			{
				MAUScriptEngine.Instance.ExecuteScript("SETANIMPARAMETER_BOOL(\"Ezequiel\",\"IsTalking\",\"False\");");
				MAUScriptEngine.Instance.ExecuteScript("CHARACTER_ROTATETOWARDS(\"Ezequiel\",\"DummyDirIniEzequiel\");");
				m_bTurnDone = false;
			}
		}
	}
}
