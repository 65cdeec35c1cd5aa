/*
 * Provides an IMGUI test panel for map files held by a remote service: upload the bytes of an
 * assigned TextAsset, search by name, and download a listed entry. MapExample calls
 * MapModule_Example, which packs each request into a form or request object and hands it to the
 * inherited PostData with an endpoint name. Success and failure callbacks write into the result
 * string that OnGUI shows. A successful search also replaces the list that DrawMapItems renders
 * with one download button per entry.
 */
using System.Text;
using UnityEngine;

namespace ObvaLor
{
    public class MapExample : MonoBehaviour
    {
        public string uploadFileName = "测试地图";
        
        public string searchFileName = "测试地图";

        public TextAsset file;
        private MapModule_Example _mapModuleExample = new MapModule_Example();
        private string result = "";

        /// <summary>
        /// Stays null until a search succeeds, and DrawMapItems draws nothing while it is null.
        /// </summary>
        private System.Collections.Generic.List<MapSearchSuccessResponse.MapItemData> _mapItemDatas;

        void Start()
        {
            
        }

        /// <summary>
        /// OnGUI can run several times per frame, but GUILayout.Button returns true only in the
        /// pass that handles the click, so each click issues one request.
        /// </summary>
        private void OnGUI()
        {
            if (GUILayout.Button("Upload", GUILayout.Width(200), GUILayout.Height(100)))
            {
                UploadMapFile();
            }
            
            if (GUILayout.Button("Search", GUILayout.Width(200), GUILayout.Height(100)))
            {
                Search();
            }
            
            DrawMapItems();
            
            GUILayout.Label($"请求结果：" + result);
        }

        void DrawMapItems()
        {
            if (_mapItemDatas == null)
            {
                return;
            }

            for (int i = 0; i < _mapItemDatas.Count; i++)
            {
                var mapItemData = _mapItemDatas[i];
                GUILayout.BeginHorizontal();
                
                // Each row shows name and path, and its download button sends the path, not the
                // name, as the file name.
                GUILayout.Label($"{mapItemData.mapName}==={mapItemData.mapPath}");
                
                if (GUILayout.Button("下载"))
                {
                    DownLoad(mapItemData.mapPath);
                }
                
                GUILayout.EndHorizontal();
            }
        }
        
        [ContextMenu("Upload")]
        public void UploadMapFile()
        {
            // Reads file.bytes, so file must be assigned before uploading. The MapPostForm carries
            // only the upload name.
            _mapModuleExample.UploadMapFile(file.bytes, new MapPostForm(uploadFileName), response =>
            {
                Debug.Log("上传成功：" + response.responseText);
                result = response.responseText;
            }, response =>
            {
                Debug.Log("上传失败：" + response.message);
                result = response.message;
            });
        }

        [ContextMenu("Search")]
        public void Search()
        {
            _mapModuleExample.SearchMap(new MapSearchForm { mapName = searchFileName }, response =>
            {
                Debug.Log("搜索成功：" + response.responseText);
                // Replaces the displayed list as a whole, so a null data field hides all rows
                // again.
                _mapItemDatas = response.data;
                result = response.responseText;

            }, response =>
            {
                Debug.Log("搜索失败：" + response.message);
                result = response.message;
            });
        }

        [ContextMenu("DownLoad")]
        public void DownLoad(string fileName)
        {
            _mapModuleExample.DownLoadMapFile(fileName, DownLoadRequest.DownLoadType.ByteArray, response =>
            {
                // The bytes are decoded with the platform default encoding, only for logging and
                // display.
                var str = Encoding.Default.GetString(response.responseBytes);
                Debug.Log("下载成功：" + str);
                result = str;
            }, response =>
            {
                Debug.Log("下载失败：" + response.message);
                result = response.message;
            });
        }
    }
    
    [System.Serializable]
    public class MapPostForm : BasePostForm
    {
        public string mapName;

        public MapPostForm(string mapName)
        {
            this.mapName = mapName;
        }
    }

    [System.Serializable]
    public class MapSearchForm : BasePostForm
    {
        public string mapId;
        public string mapName;
        public string userId;
        public string nickName;
    }
    
    public class MapModule_Example : BaseModule
    {
        public void UploadMapFile(byte[] bytes, BasePostForm form, System.Action<SuccessResponse> success, System.Action<FailResponse> fail)
        {
            string json = ToJson(form);
            Debug.Log($"请求：{json}");
            
            // The request body is multipart: the serialized form goes in a text part named "json"
            // and the raw file in a part named "file".
            var multipartForm = new System.Net.Http.MultipartFormDataContent();
            multipartForm.Add(new System.Net.Http.StringContent(json), "json");
            multipartForm.Add(new System.Net.Http.ByteArrayContent(bytes), "file");

            var request = new MultiRequest(multipartForm);

            PostData<SuccessResponse>("uploadMapFileAndMsg", request, success, fail);
        }

        public void SearchMap(MapSearchForm form, System.Action<MapSearchSuccessResponse> success, System.Action<FailResponse> fail)
        {
            // The search form is passed to PostData directly, whereas the upload wraps its form
            // inside a multipart request.
            PostData<MapSearchSuccessResponse>("selMapMsgBySingle", form, success, fail);
        }

        public void DownLoadMapFile(string fileName, DownLoadRequest.DownLoadType downLoadType, System.Action<SuccessResponse> success, System.Action<FailResponse> fail)
        {
            // DownLoadType selects how the response is received. MapExample asks for ByteArray and
            // then reads responseBytes.
            var request = new DownLoadRequest(downLoadType);
            // The file name is URL-encoded into the query string.
            PostData<SuccessResponse>("downloadMapFile?fileName=" + System.Uri.EscapeDataString(fileName), request, success, fail);
        }
    }

    public class MapSearchSuccessResponse : BaseResponse
    {
        public System.Collections.Generic.List<MapItemData> data;

        [System.Serializable]
        public class MapItemData
        {
            public string mapId;
            public string mapPath;
            public string mapName;
            public uint updateTime;
        }
    }
}
