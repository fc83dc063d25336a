using UnityEngine;

// Acción del botón Hablar de un viewport de personaje: carga la conversación m_Conversation (escena Conv_*);
// si el viewport no tiene conversación abre m_Hotspot, cuyo diálogo termina con DialogEnds
public class MAUActionOpenConversation : MonoBehaviour, MAUIAction
{
    public string m_Conversation;
    public MAUHotspot m_Hotspot;
    public bool m_WaitForScript;

    public bool WaitForScript
    {
        get { return m_WaitForScript; }
    }

    public bool ActionMustOpenConversation()
    {
        return !string.IsNullOrEmpty(m_Conversation);
    }

    public void OnAction()
    {
        if (ActionMustOpenConversation())
        {
            MAUWorld.Instance.LoadConversationFromMAUSL(m_Conversation);
        }
        else
        {
            MAUHotspotManager.Instance.OpenHotspot(m_Hotspot, true);
        }
    }
}
