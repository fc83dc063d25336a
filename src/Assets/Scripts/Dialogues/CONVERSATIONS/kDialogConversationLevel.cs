// Niveles de conversación con nombre para MAUDialogManager.SetNextConversationLevel
public static class kDialogConversationLevel
{
	public const int kCLOSEDOWN_CONVERSATION = -2;
	public const int kLV_DEFAULT = 1;
	public const int kLV_THIRD = 3;
}
