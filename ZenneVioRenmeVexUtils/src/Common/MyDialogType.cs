namespace ZenneVio.RenmeVex.Utils.Common
{
    /// <summary>
    /// Yes, YesNo, Confirm and AskDialog ask a question with Yes and No; OK, Error and
    /// PromptDialog show a message with one button.
    /// </summary>
    public enum MyDialogType
    {
        Yes,
        YesNo,
        Confirm,
        AskDialog,
        OK,
        Error,
        PromptDialog
    }
}
