/*
 * Event data that carries the dispatch object and URL of a completed navigation, both as untyped
 * objects; the URL can only be set by the constructor.
 */
using System;
using System.Windows.Forms;

public class NavigateComplete2EventArgs : EventArgs
{
    private object m_pDisp;
    private object m_bstrUrl;

    public object PDisp
    {
        get { return m_pDisp; }
        set { m_pDisp = value; }
    }

    public object Url
    {
        get { return m_bstrUrl; }
        private set { m_bstrUrl = value; }
    }

    public NavigateComplete2EventArgs(object pDisp, object url)
    {
        PDisp = pDisp;
        Url = url;
    }
}
