// A short tip for the player: an OK message box holding the text.
public static class ShowTips
{
    public static MessageBox Popup(string text, MessageBox.EventMessageBoxCallback callback) => MessageBox.PopopOk(text, callback);
}
