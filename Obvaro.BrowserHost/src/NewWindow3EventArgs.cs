using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Represents the method that will handle the NewWindow3 event
/// </summary>
public class NewWindow3EventArgs : CancelEventArgs
{
    /// <summary>
    /// private field that is initialized within constructor
    /// </summary>
    private object m_pDisp;

    /// <summary>
    /// private field that is initialized within constructor
    /// </summary>
    private uint m_dwFlags;

    /// <summary>
    /// private field that is initialized within constructor
    /// </summary>
    private string m_bstrUrlContext;

    /// <summary>
    /// private field that is initialized within constructor
    /// </summary>
    private string m_bstrUrl;

    /// <summary>
    /// Represents a argument for NewWindow3
    /// </summary>
    public object PPDisp
    {
        // Settable so the NewWindow3 handler can return the browser object that should receive the
        // new window.
        get { return m_pDisp; }
        set { m_pDisp = value; }
    }

    /// <summary>
    /// Gets the value of the m_dwFlags field
    /// </summary>
    public uint Flags
    {
        // Bit mask given by the browser; BrowserHost checks the 0x4 and 0x40000 bits.
        get { return m_dwFlags; }
        private set { m_dwFlags = value; }
    }

    /// <summary>
    /// Gets the value of m_bstrUrlContext field
    /// </summary>
    public string UrlContext
    {
        get { return m_bstrUrlContext; }
        private set { m_bstrUrlContext = value; }
    }

    /// <summary>
    /// Gets the value of the m_bstrUrl field
    /// </summary>
    public string Url
    {
        get { return m_bstrUrl; }
        private set { m_bstrUrl = value; }
    }


    /// <summary>
    /// NewWindow3EventArgs Instatntiator
    /// </summary>
    /// <param name="ppDisp">PPDisp</param>
    /// <param name="cancel">Cancel</param>
    /// <param name="flags">Flags</param>
    /// <param name="urlContext">UrlContext</param>
    /// <param name="url">URL</param>
    public NewWindow3EventArgs(object ppDisp, bool cancel, uint flags, string urlContext, string url)
        : base(cancel)
    {
        // All values are fixed at construction; only PPDisp and the inherited Cancel change after
        // that.
        Flags = flags;
        UrlContext = urlContext;
        Url = url;
        PPDisp = ppDisp;
    }
}
