using System;
using System.Collections;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 聊天消息，服务器推送 {code,message,data:[{sender,content}]}
    /// </summary>
    public class ChatMessageResponse : BaseResponse
    {
        [Serializable]
        public class Data
        {
            public string sender;
            public string content;
        }
        public Data[] data;
    }

    /// <summary>
    /// 聊天服务：用token连接服务器的聊天WebSocket，收发消息，回调在主线程执行
    /// </summary>
    public class ChatService
    {
        public event Action OnConnectEvent;
        public event Action OnDisConnectEvent;
        public event Action<ChatMessageResponse> OnMessageEvent;
        public event Action<ChatMessageResponse> OnMessageErrorEvent;

        /// <summary>
        /// 登录得到的token
        /// </summary>
        public string Token { get; set; }

        public bool IsConnect => _socket != null && _socket.State == WebSocketState.Open;

        private ClientWebSocket _socket;
        private Coroutine _coroutine;

        /// <summary>
        /// 同一时间只能有一个发送，后面的排队
        /// </summary>
        private Task _sending = Task.CompletedTask;

        public void Connect()
        {
            // A second Connect while connecting or connected does nothing; call Disconnect before
            // reconnecting.
            if (_socket != null)
            {
                return;
            }
            string domain = RequestManager.CombineUrlAndProjectName(ServiceConfig.Instance.Url);
            string url = "ws" + RequestManager.CombineUrl(domain, "chat").Substring(4);
            LogUtils.Log("[Chat]" + url);
            _socket = new ClientWebSocket();
            // The token is read at connect time; changing Token later has no effect on an open
            // socket.
            _socket.Options.SetRequestHeader("token", Token);
            // A fresh send chain, so new sends never wait on tasks of an earlier socket.
            _sending = Task.CompletedTask;
            _coroutine = CoroutineManager.StartOneCoroutine(Receive(_socket, new Uri(url)));
        }

        public void Disconnect()
        {
            if (_socket == null)
            {
                return;
            }
            CoroutineManager.StopOneCoroutine(_coroutine);
            Close();
        }

        public void SendMessage(string message)
        {
            // The socket is captured now, so a queued send goes to the socket that was current
            // when it was queued.
            ClientWebSocket socket = _socket;
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            // Each send starts only after the previous one ends, since a WebSocket allows one send
            // at a time; ContinueWith runs even after a failed send.
            _sending = _sending.ContinueWith(t => socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
        }

        private IEnumerator Receive(ClientWebSocket socket, Uri uri)
        {
            Task connect = socket.ConnectAsync(uri, CancellationToken.None);
            while (!connect.IsCompleted)
            {
                yield return null;
            }
            if (connect.IsFaulted)
            {
                LogUtils.Log("[Chat]Connect Fail: " + connect.Exception.GetBaseException().Message);
                // The field is cleared before the event fires, so a handler may call Connect
                // again.
                _socket = null;
                socket.Dispose();
                OnMessageErrorEvent?.Invoke(new ChatMessageResponse { message = connect.Exception.GetBaseException().Message });
                yield break;
            }
            OnConnectEvent?.Invoke();

            // Messages longer than the buffer arrive in parts and are joined in the stream until
            // EndOfMessage.
            byte[] buffer = new byte[4096];
            MemoryStream stream = new MemoryStream();
            while (socket.State == WebSocketState.Open)
            {
                Task<WebSocketReceiveResult> receive = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                while (!receive.IsCompleted)
                {
                    yield return null;
                }
                // A receive error or a close frame ends the loop without raising an error event.
                if (receive.IsFaulted || receive.Result.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                stream.Write(buffer, 0, receive.Result.Count);
                if (!receive.Result.EndOfMessage)
                {
                    continue;
                }
                string text = Encoding.UTF8.GetString(stream.ToArray());
                // Empties the stream for the next message.
                stream.SetLength(0);
                LogUtils.Log("[Chat]Receive: " + text);
                ChatMessageResponse response = JsonUtil.ParserResponse<ChatMessageResponse>(text);
                if (response.code != RequestManager.SuccessCode)
                {
                    OnMessageErrorEvent?.Invoke(response);
                }
                else
                {
                    OnMessageEvent?.Invoke(response);
                }
            }
            // Closes only if this socket is still current; after Disconnect or a new Connect the
            // field is null or holds another socket.
            if (_socket == socket)
            {
                Close();
            }
        }

        /// <summary>
        /// Requires _socket to be non-null; Disconnect stops the receive coroutine first so Close
        /// does not run twice.
        /// </summary>
        private void Close()
        {
            _socket.Abort();
            _socket.Dispose();
            _socket = null;
            _coroutine = null;
            OnDisConnectEvent?.Invoke();
        }
    }
}
