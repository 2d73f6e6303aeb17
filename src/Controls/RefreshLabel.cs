namespace OpsMgr.Tools.SecureReference.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// A label control.
    /// </summary>
    public partial class RefreshLabel : Label
    {
    }
}
