/*
 * Keeps a save slot's string key/value pairs in one in-memory dictionary and calls the base
 * class's AutoSave after every change. When the setting asks for encryption, keys and values are
 * DES-encrypted with a fixed key and IV before they enter the dictionary, and values are decrypted
 * on read. The same input always encrypts to the same text, so lookups encrypt the requested key
 * and compare it with the stored keys. Numbers are stored as their ToString text and parsed back
 * on read. The whole dictionary is loaded from JSON and exported as JSON, either as text or as
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using welrira.Encryption;
using Newtonsoft.Json;
using UnityEngine;
using ObvaLor;

namespace PrineBex
{
    public abstract class BaseFileSaveData : BaseAutoSaveData
    {
        /// <summary>
        /// Key and IV are used for both directions. Changing either one breaks access to entries
        /// saved before the change, because their stored keys no longer match and their values no
        /// longer decrypt.
        /// </summary>
        private const string Encrypt_Key = "CHANGEME";
        private const string Encrypt_IV = "CHANGEIV";
        /// <summary>
        /// Holds keys and values exactly as stored, so they are encrypted when encryption is on.
        /// SetJsonData replaces this instance as a whole.
        /// </summary>
        private Dictionary<string, string> cacheData = new Dictionary<string, string>();

        public BaseFileSaveData(string userId, BaseSaveSetting setting = null) : base(userId, setting)
        {
        }
        
        /// <summary>
        /// Each write goes to the cache first and then triggers AutoSave, so a run of sets makes
        /// one AutoSave call per set.
        /// </summary>
        protected override void SetData(string key, string value)
        {
            CacheValue(key, value);
            AutoSave();
        }

        protected override void SetData(string key, float value)
        {
            SetData(key, value.ToString());
        }

        protected override void SetData(string key, int value)
        {
            SetData(key, value.ToString());
        }

        protected override string GetData(string key, string defaultValue = "")
        {
            // Stored keys are encrypted, so the lookup key must be encrypted the same way before
            // it can match.
            ResolveEncrypt(ref key);
            if (cacheData.ContainsKey(key))
            {
                string json = cacheData[key];
                ResolveDecrypt(ref json);

                return json;
            }

            return defaultValue;
        }

        protected override float GetData(string key, float defaultValue = 0)
        {
            var value = defaultValue;
            if (HasData(key))
            {
                // HasData is checked first, so a missing key keeps defaultValue. For example,
                // GetData("x", 5f) on a missing key returns 5. If the key exists but its text
                // fails to parse, TryParse sets value to 0 instead of keeping defaultValue.
                float.TryParse(GetData(key, ""), out value);
            }
            return value;
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            var value = defaultValue;
            if (HasData(key))
            {
                int.TryParse(GetData(key, ""), out value);
            }
            return value;
        }

        protected override bool HasData(string key)
        {
            ResolveEncrypt(ref key);
            return cacheData.ContainsKey(key);
        }

        /// <summary>
        /// AutoSave runs only when an existing key is removed; deleting an absent key does nothing.
        /// </summary>
        protected override void DeleteData(string key)
        {
            ResolveEncrypt(ref key);
            if (cacheData.ContainsKey(key))
            {
                cacheData.Remove(key); 
                AutoSave();
            }
        }

        protected override void DeleteAllData()
        {
            cacheData.Clear();
            AutoSave();
        }

        #region 具体实现
        
        /// <summary>
        /// 缓存数据 加密存储
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void CacheValue(string key, string value)
        {
            // Both parts are encrypted, so the dictionary holds only ciphertext when encryption is
            // on. With EncryptType.None they are stored as given.
            ResolveEncrypt(ref key);
            ResolveEncrypt(ref value);
            
            if (!cacheData.ContainsKey(key))
            {
                cacheData.Add(key, value);
            }
            else
            {
                cacheData[key] = value;
            }
        }
        
        /// <summary>
        /// 解析加密
        /// </summary>
        /// <param name="value"></param>
        private void ResolveEncrypt(ref string value)
        {
            if (CurrentEncryptType == EncryptType.None)
            {
                return;
            }

            // If encryption throws, the message is logged and value is left unchanged, so the
            // entry is stored or looked up in plain form.
            try
            {
                value = DesHelper.Encrypt(value, Encrypt_Key, Encrypt_IV, CipherMode.CBC, PaddingMode.PKCS7);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        
        /// <summary>
        /// 解析解密
        /// </summary>
        /// <param name="value"></param>
        private void ResolveDecrypt(ref string value)
        {
            if (CurrentEncryptType == EncryptType.None)
            {
                return;
            }

            try
            {
                // If decryption throws, the error is logged and the stored text is returned
                // unchanged.
                value = DesHelper.Decrypt(value, Encrypt_Key, Encrypt_IV, CipherMode.CBC, PaddingMode.PKCS7);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// A missing Setting counts as no encryption.
        /// </summary>
        public EncryptType CurrentEncryptType => Setting?.encryptType ?? EncryptType.None;

        #endregion

        #region 数据加载接口

        /// <summary>
        /// Nothing is loaded here; data enters through LoadSaveData.
        /// </summary>
        protected override void OnLoadDataHandle(string slotName)
        {
            //如果子类需要加载存档 使用LoadSaveData方法
        }

        public void LoadSaveData(byte[] jsonBytes, string slotName = null)
        {
            string jsonContent = BytesToString(jsonBytes);
            LoadSaveData(jsonContent, slotName);
        }

        public void LoadSaveData(string json, string slotName = null)
        {
            // Both overloads end in the base class's LoadDataSuccess with the raw JSON text.
            LoadDataSuccess(json, slotName);
        }

        #endregion

        #region 数据加载事件

        //JSON格式
        public void SetJsonData(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                // The parsed dictionary is used as it is, so its entries must already be in stored
                // form (encrypted when encryption is on), as produced by JsonData.
                cacheData = JsonUtil.FromJson<Dictionary<string, string>>(json);
            }
            else
            {
                cacheData?.Clear();
            }

            // Replaces a null deserializer result with an empty dictionary, so later lookups never
            // meet a null cache.
            if (cacheData == null)
            {
                cacheData = new Dictionary<string, string>();
            }
        }

        protected override void OnDataLoadedHandle(string data, string slotName)
        {
            base.OnDataLoadedHandle(data, slotName);
            // The base handler runs before the cache is replaced.
            SetJsonData(data);
        }

        #endregion

        #region 数据导出

        /// <summary>
        /// Exports the cache unchanged, so encrypted entries stay encrypted in the JSON.
        /// </summary>
        public string JsonData => JsonUtil.ToJson(cacheData);
        public byte[] JsonBytes => StringToBytes(JsonData);

        #endregion

        private byte[] StringToBytes(string data)
        {
            try
            {
                return Encoding.Default.GetBytes(data);
            }
            catch (Exception)
            {
                // The fallback writes the string with BinaryWriter's length prefix. It returns the
                // stream's whole internal buffer, which can be longer than the bytes written.
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryWriter bw = new BinaryWriter(ms);
                    bw.Write(data);
                    bw.Close();
                    ms.Close();
                    return ms.GetBuffer();
                }
            }
        }

        private string BytesToString(byte[] bytes)
        {
            try
            {
                return Encoding.Default.GetString(bytes);
            }
            catch (Exception)
            {
                // The fallback reads a length-prefixed string, which matches the BinaryWriter
                // format used by StringToBytes.
                MemoryStream ms = new MemoryStream(bytes);
                BinaryReader br = new BinaryReader(ms);
                return br.ReadString();
            }
        }
    }
}
