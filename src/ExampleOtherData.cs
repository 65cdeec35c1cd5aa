/*
 * Supplies a fixed list of names that other components read as popup options.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExampleOtherData : MonoBehaviour
{

    public List<string> StringDatas
    {
        get
        {
            // A new list is built on every read.
            return new List<string>()
            {
                "张三",
                "李四",
                "王五"
            };
        }
    }

}
