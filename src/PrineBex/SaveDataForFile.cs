/*
 * File-backed save store. Each slot is one JSON text file in savedatas under the save path, named
 * fileName, then _userId and _slotName when those are non-empty, then .sav. Optional PNG slot
 * captures go in a capture subfolder and optional minute-stamped backups in savedatas_backup. The
 * base class calls the On...Handle overrides, which do the file work and report back through
 * LoadSaveData, LoadDataFail, SaveSuccess, SaveFail and DeleteSuccess. Loading reads text first
 * and falls back to raw bytes, and a missing file loads as empty data rather than failing.
 */
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;


namespace PrineBex
{
    public class SaveDataForFile : BaseFileSaveData
    {
        #region 对外接口

        /// <summary>
        /// Both are fixed at construction and every path below is built from them, so changing
        /// either needs a new instance.
        /// </summary>
        private readonly string _savePath = "";
        private readonly string _fileName = "";

        public SaveDataForFile(string userId, string savePath, string fileName,BaseSaveSetting setting=null):base(userId,setting)
        {
            _savePath = savePath;
            _fileName = fileName;
        }

         /// <summary>
         /// Writes the current JsonData to any given path outside the slot folders. It creates no
         /// directories and does not report through SaveSuccess.
         /// </summary>
         public bool SaveToFile(string filePath)
        {
            try
            {
                // Failures are logged and reported to the caller as false.
                File.WriteAllText(filePath, JsonData);
                return true;
            }
            catch(Exception e)
            {
                Debug.LogError("存档保存失败："+e.Message);
                return false;
            }
        }

        #endregion

        #region 读取

        protected override void OnLoadDataHandle(string slotName)
        {
			base.OnLoadDataHandle(slotName);

            //寻找文件
            var filePath = GetFilePath(slotName);
            if (File.Exists(filePath))
            {
                LogInfo("发现存档："+filePath);
                // A backup needs a SaveSettingForFile with autoBackup on; a setting of another
                // type, or no setting, skips it.
                if(CurrentSetting !=null && CurrentSetting.autoBackup)
                {
                    //备份文件
                    // A failed backup does not stop the read; a file that cannot be read is
                    // reported below as a load failure.
                    try
                    {
                        BackUpSaveFile(filePath);
                    }
                    catch (Exception)
                    {
                    }
                }

                // If text reading fails, bytes are tried instead; an empty text file also counts
                // as unread and goes to bytes or failure. A byte read that fails too ends in
                // failure.
                string str = null;
                byte[] byteData = null;
                string strError = null;
                try
                {
                    str = File.ReadAllText(filePath);
                }
                catch(Exception ex)
                {
                    strError = ex.Message;
                    try
                    {
                        byteData = ReadFile(filePath);
                    }
                    catch (Exception)
                    {
                    }
                }
                // A file that reads as empty text leaves both byteData and strError null, so it
                // ends in LoadDataFail with an empty reason.
                if (!string.IsNullOrEmpty(str))
                {
                    LogInfo("读取txt存档成功："+filePath +"===数据量:"+str.Length);
                    LoadSaveData(str, slotName);
                }
                else if(byteData!=null)
                {
                     LogInfo("读取byte存档成功："+filePath +"===数据量:"+ byteData.Length);
                    LoadSaveData(byteData, slotName);
                }
                else
                {
                    LogInfo("存档读取失败:"+strError);
                    LoadDataFail("存档读取失败:" + strError, slotName);
                }
            }
            else
            {
                LogInfo("未找到存档文件："+filePath);
                // A missing file is treated as a fresh save: empty text goes to LoadSaveData, not
                // to LoadDataFail.
                LoadSaveData("", slotName);
            }
        }

        protected override SlotSaveParam OnLoadSlotSaveParamHandle(string slotName)
        {
            // The slot parameter carries only the capture image, which is null when no capture
            // file exists.
            return new SlotSaveParam { icon = LoadSlotCapture(slotName) };
        }

        #endregion

        #region 辅助方法

        private Texture2D LoadSlotCapture(string slotName)
        {
            var filePath = GetCapturePath(slotName);
            if (File.Exists(filePath))
            {
                var dataBytes = ReadFile(filePath);
                if (dataBytes != null)
                {
                    try
                    {
                        // The 0x0 size does not matter, because LoadImage resizes the texture to
                        // the image it decodes.
                        var icon = new Texture2D(0, 0);
                        icon.LoadImage(dataBytes);
                        return icon;
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("截图读取失败：" + slotName + "====" + e.Message);
                        return null;
                    }
                }
            }
            return null;
        }

        private void BackUpSaveFile(string filePath)
        {
            //创建备份文件夹
            if (!Directory.Exists(BackupFolderPath))
            {
                Directory.CreateDirectory(BackupFolderPath);
            }

            // Overwrite is on and the name has minute resolution, so a second backup within the
            // same minute replaces the first.
            File.Copy(filePath, BackupFilePath, true);
        }

        private  SaveSettingForFile CurrentSetting
        {
            get
            {
                return Setting as SaveSettingForFile; 
            }
        }

		#endregion

		#region 删除存档

		protected override void OnDeleteSaveFileHandle()
		{
			DeleteSlot(null, null, null);
		}

		protected override void OnDeleteSlotHandle(string slotName)
		{
			var path = GetFilePath(slotName);

			if (File.Exists(path))
			{
				// A file that is already gone still reports DeleteSuccess; only an exception from
				// File.Delete stops the report.
				File.Delete(path);
			}

			DeleteSuccess(slotName);
		}

		#endregion

		#region 存储到文件
		/// <summary>
		/// 保存截图
		/// </summary>
		/// <param name="slotName"></param>
		/// <param name="icon"></param>
		private void SaveSlotCapture(string slotName, Texture2D icon)
		{
			
			//创建文件夹
			if (!Directory.Exists(CaptureFolder))
			{
				Directory.CreateDirectory(CaptureFolder);
			}
			var filePath = GetCapturePath(slotName);
            // FileMode.Create truncates an existing capture, so a smaller PNG leaves no old bytes
            // behind. Write errors here are logged, not thrown.
            WriteFile(filePath,icon.EncodeToPNG(), FileMode.Create);
		}

		#endregion

		#region 辅助方法

		protected override bool OnHasSlotHandle(string slotName)
		{
			return File.Exists(GetFilePath(slotName));
		}

		protected override bool IsSupportSlot()
		{
			return true;
		}

		/// <summary>
		/// 读取数据
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private byte[] ReadFile(string path)
		{
			//创建文件读到字节流里
			if (File.Exists(path))
			{
				// Returns null for a missing path, so callers must check for null as well as catch
				// I/O exceptions.
				FileStream fs = new FileStream(path, FileMode.Open);
				//从流中读取字节到 data 数组里面
				byte[] data = new byte[fs.Length];
				fs.Read(data, 0, data.Length);
				fs.Close();
				return data;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 保存数据
		/// </summary>
		/// <param name="path">路径</param>
		/// <param name="bytes">内容</param>
		/// <param name="fileMode">文件写入方式</param>
		private void WriteFile(string path, byte[] bytes,FileMode fileMode)
		{
            try
            {
				FileStream fs = new FileStream(path, fileMode);
				fs.Write(bytes, 0, bytes.Length);
				fs.Close();
            }
            catch(Exception e)
            {
                Debug.LogError("文件写入失败" + path + ":" + e.Message);
            }
		}

        #endregion

        #region 辅助属性

		protected override void OnSaveDataHandle(string slotName, SlotSaveParam saveParam)
		{
			string strError = null;
			try
			{
				//若文件夹还没存在则创建文件夹
				if (!Directory.Exists(FolderPath))
				{
					// The folder is created on any save where it is missing, so saving works on a
					// fresh install; the capture folder is created separately in SaveSlotCapture.
					Directory.CreateDirectory(FolderPath);
				}
				// The slot file is written before the capture, so a capture failure still leaves
				// new data on disk but reports SaveFail.
				File.WriteAllText(GetFilePath(slotName), JsonData);

				if (saveParam != null)
				{
					SaveSlotCapture(slotName, saveParam.icon);
				}
			}
			catch (Exception e)
			{
				strError = e.Message;
			}

			//通知
			if (string.IsNullOrEmpty(strError))
			{
				SaveSuccess(slotName);
                LogInfo("存档保存成功："+JsonData);
			}
			else
			{
				SaveFail(strError, slotName);
                LogInfo("存档保存失败："+strError);
			}
		}

		/// <summary>基于1个槽位占1个文件存储的文件夹父目录名</summary>
		public string FolderPath
		{
			get { return BaseFolderPath + "/savedatas"; }
		}

		/// <summary>文件备份路径</summary>
		public string BackupFolderPath
		{
			get { return BaseFolderPath + "/savedatas_backup"; }
		}

        public string BaseFolderPath
        {
            get{return _savePath;}
        }

		public string GetFileName(string slotName)
		{
			string fileName = FileName;
			// For example, FileName "save_42" with slot "a" gives "save_42_a"; a null or empty
			// slot leaves "save_42".
			if (!string.IsNullOrEmpty(slotName)) {
				fileName += "_" + slotName;
			}
			return fileName;
		}


		/// <summary>槽位文件路径</summary>
		public string GetFilePath(string slotName)
		{
			// For example, save path P, fileName "save", user "42" and slot "a" give
			// P/savedatas/save_42_a.sav.
			return FolderPath + "/" + GetFileName(slotName) + ".sav";
		}

		/// <summary>
		/// 截图文件夹路径
		/// </summary>
		/// <param name="slotName"></param>
		/// <returns></returns>
		public string GetCapturePath(string slotName)
		{
			// CaptureFolder ends with a slash, so the slot name is appended directly, as in
			// P/savedatas/capture/a.png; an empty slot name gives just .png in that folder.
			return CaptureFolder + slotName + ".png";
		}

        /// <summary>
        /// 截图目录
        /// </summary>
        /// <returns>The folder.</returns>
		private string CaptureFolder
		{
			get {
                return FolderPath + "/capture/";
			}
		}

		private string BackupFilePath
		{
			get
			{
				DateTime now = DateTime.Now;
				// Fields are zero-padded (yyyyMMddHHmm), so two different dates never form the same
				// string and replace each other's backups.
				string time = now.Year.ToString("D4") + now.Month.ToString("D2") + now.Day.ToString("D2") + now.Hour.ToString("D2") + now.Minute.ToString("D2");
				// The slot name is not part of the backup name; only the user-level FileName and
				// the minute tell backups apart.
				return BackupFolderPath + "/" + FileName + "_" + time + ".sav";
			}
		}

        /// 存档文件在设备中的名字
		private string FileName
		{
            get{
                string userId = UserId;
                string baseFileName = _fileName;
                // A null or empty user id leaves the base name unchanged, so all such users share
                // one file name.
                if (!string.IsNullOrEmpty(userId))
                {
                    baseFileName += "_" + userId;
                }
                return baseFileName;
            }
		}


		public string InitSavePath { get { return _savePath; } }
		public string InitFileName { get { return _fileName; } }

		#endregion
    }
}
