// Stand-in for Unity's old WWW download and WWWForm: a WWW is a GET made through the UnityWebRequest stand-in, waited on by yielding it; a failed request gives empty text.
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest m_Request;

        public WWW(string url)
        {
            m_Request = UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }

        public override bool keepWaiting => !m_Request.isDone;

        public string text => !m_Request.isDone || m_Request.isNetworkError ? "" : m_Request.downloadHandler.text ?? "";
    }

    public class WWWForm { }
}
