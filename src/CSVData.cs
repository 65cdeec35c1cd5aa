/*
 * Holds one CSV table decoded into objects of T, keyed by string. InitCSV runs the caller's
 * decoder on every row and records each key's file line so duplicates can be reported, and the
 * lookups then read ItemList.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// csv文件数据
/// </summary>
public class CSVData<T> where T : new()
{
	private string AssetName;
	private Dictionary<string, T> itemList = new Dictionary<string, T> ();
	private Dictionary<string, int> lineIndexList = new Dictionary<string, int> ();
	public void InitCSV (CSV csv, DecodeDataHandle decodeHandle) {
		AssetName = csv.AssetName;
		
		Clear ();
		lineIndexList.Clear ();
		//用于检查，文档中的行号
		int logLineIndex = 2;
		
		int length = csv.Count;
		for (int i = 0; i < length; ++i) {
			tempLine.SetData (csv.GetDataByLine (i));
			logLineIndex++;
			string key;
			T t = decodeHandle (tempLine, out key);
			// A row whose decoder returns an empty key is dropped. On a duplicate key the first
			// row is kept, and the error names both lines.
			if (!string.IsNullOrEmpty (key)) {
				if (ItemList.ContainsKey (key)) {
					Debug.LogError (csv.AssetName + "文件键值重复:" + key + string.Format (" 行: {0} ====> {1}", logLineIndex, lineIndexList.GetValue (key)));
					continue;
				}
				ItemList.Add (key, t);
				lineIndexList.Add (key, logLineIndex);
			}
		}
	}
	
	public bool HasData (string id) {
		return ItemList.ContainsKey (id);
	}
	
	public T GetDataBy (string id) {
		if (string.IsNullOrEmpty (id)) {
			return default(T);
		}
		if (!ItemList.ContainsKey (id)) {
			// An unknown id yields a fresh new T(), but an empty id yields default(T).
			return new T ();
		}
		return ItemList [id];
	}

	public T GetDataByIntId(int id) {
		return GetDataBy (id.ToString ());
	}

	public Dictionary<string, T> ItemList {
		get {
			return itemList;
		}
	}
	
	/// <summary>
	/// This is static, so one CSVLine is reused by every decode for this T, and a decoder must not
	/// keep a reference to it.
	/// </summary>
	static CSVLine tempLine = new CSVLine ();
	public delegate T DecodeDataHandle (CSVLine data,out string key);
	
	public void Clear () {
		if (ItemList != null) {
			ItemList.Clear ();
		}
	}
}
