namespace Uninstaller.BaseForm
{
    /// <summary>
    /// Kind of DialogForm: QA asks a question with OK/Cancel.
    /// </summary>
    public enum MsgState
    {
        QA
    }
}
