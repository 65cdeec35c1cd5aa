/*
 * Drives a simple chat panel by wiring the send button, input field and message text to the shared
 * Visitor.ChatService. Handlers are attached in OnEnable and removed in OnDisable, which also
 * disconnects, so events raised after Start's connection attempt reach them. Every piece of
 * output, whether a chat line or a status line, passes through AppendText, which grows one Text
 * and schedules a single delayed layout rebuild and scroll.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor
{
    public class ChatExample : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public InputField inputText;
        public Text msgText;
        public Button sendBtn;
        public RectTransform[] rebuildTransforms;
        
        [Header("属性"), Multiline]
        public string testToken;

        private void Awake()
        {
            sendBtn.onClick.AddListener(OnSendBtnHandle);
        }

        private void Start()
        {
            CleanText();
            CheckConnect();
        }

        private void Disconnect()
        {
            Visitor.ChatService.Disconnect();
        }

        private void OnEnable()
        {
            Visitor.ChatService.OnConnectEvent += OnConnect;
            Visitor.ChatService.OnDisConnectEvent += OnDisConnect;
            Visitor.ChatService.OnMessageEvent += OnMessage;
            Visitor.ChatService.OnMessageErrorEvent += OnMessageError;
        }

        private void OnDisable()
        {
            Visitor.ChatService.OnConnectEvent -= OnConnect;
            Visitor.ChatService.OnDisConnectEvent -= OnDisConnect;
            Visitor.ChatService.OnMessageEvent -= OnMessage;
            Visitor.ChatService.OnMessageErrorEvent -= OnMessageError;
            Disconnect();
        }

        private void OnSendBtnHandle()
        {
            // Without a connection the press only asks CheckConnect to connect, and the typed text
            // stays in the field for the next press.
            if (!IsConnected)
            {
                CheckConnect();
                return;
            }

            string inputString = inputText.text;
            if (string.IsNullOrEmpty(inputString))
            {
                AppendSystemMessage("请输入文本");
                return;
            }

            Send(inputString);
            inputText.text = "";
        }

        /// <summary>
        /// Returns true only when already connected. After requesting Connect it still returns
        /// false, so a caller must not send in the same call.
        /// </summary>
        private bool CheckConnect()
        {
            if (IsConnected)
            {
                return true;
            }

            // An empty inspector token stops here with a status line instead of calling Connect.
            if (string.IsNullOrEmpty(testToken))
            {
                AppendSystemMessage("请设置token！");
                return false;
            }

            Visitor.ChatService.Token = testToken;
            Visitor.ChatService.Connect();
            return false;
        }

        protected void RebuildTransform()
        {
            foreach (RectTransform item in rebuildTransforms)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(item);
            }
        }

        public bool IsConnected => Visitor.ChatService.IsConnect;

        #region Callback

        void OnConnect()
        {
            AppendSystemMessage("已连接");
        }

        void OnDisConnect()
        {
            AppendSystemMessage("已断开连接", true);
        }

        public void Send(string data)
        {
            Visitor.ChatService.SendMessage(data);
        }

        private void OnMessage(ChatMessageResponse e)
        {
            var messages = new System.Collections.Generic.List<string>();
            // Each entry in e.data becomes one line with its sender in cyan, so entries from A and
            // B give a single append of "A:…\nB:…".
            foreach (var message in e.data)
            {
                messages.Add($"<color=#00f1ff>{message.sender}:</color>{message.content}");
            }

            if (messages.Count > 0)
            {
                AppendText(string.Join("\n", messages));
            }
        }

        private void OnMessageError(ChatMessageResponse response)
        {
            AppendSystemMessage(response.message, true);
        }

        void AppendSystemMessage(string message, bool isError = false)
        {
            if (isError)
            {
                message = $"<color=#FF0000>{message}</color>";
                AppendText(message);
                return;
            }
            
            message = $"<color=#4fff00>{message}</color>";
            AppendText(message);
        }
        
        void AppendText(string msg)
        {
            msgText.text += msg + "\n";
            // Cancelling the pending call before scheduling again debounces bursts: ten appends
            // within 0.1 s trigger one DataChanged, 0.1 s after the last one.
            CancelInvoke("DataChanged");
            Invoke("DataChanged", 0.1f);
        }

        void DataChanged()
        {
            RebuildTransform();
            // With the layout rebuilt first, normalizedPosition (0,0) scrolls to the bottom, so
            // the newest line is visible.
            scrollRect.normalizedPosition = new Vector2(0, 0);
        }

        private void CleanText()
        {
            // Resets the log and rebuilds at once rather than through the delayed DataChanged.
            msgText.text = "";
            RebuildTransform();
        }

        #endregion
    }
}
