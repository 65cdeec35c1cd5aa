/*
 * Extension methods over List and IList for swapping, duplicate-free adds, string joins, grouping
 * into dictionaries, splitting into rows, columns or padded pages, random picks and shuffles,
 * weighted random choice, and sums read through ToString. The paging methods build on GetRow.
 * GetRows and GetPages call GetRow, directly or through GetPage, with rising page indexes until it
 * returns an empty list. GetPage then pads a short page with new T() instances. ListSum,
 * GetPersents and GetInt read numbers by parsing each element's ToString in the current culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObvaLor;

namespace UnityEngine
{
    public static class ListEx
    {
        /// <summary>
        /// 交换 一下索引位置对应元素
        /// </summary>
        /// <param name="index_1">第一个索引</param>
        /// <param name="index_2">第二个索引</param>
        public static void Exchange<T>(this List<T> list, int index_1, int index_2)
        {
            // Only the upper bound is checked. An index at or past Count makes the call do
            // nothing, while a negative index reaches the indexer and throws.
            if (index_1 >= list.Count || index_2 >= list.Count)
                return;
            T value_1 = list[index_1];
            list[index_1] = list[index_2];
            list[index_2] = value_1;
        }
        public static void AddCE<T>(this List<T> list, T obj)
        {
            // A null list is ignored. Membership uses Contains with default equality, so each add
            // scans the whole list.
            if (list != null && !list.Contains(obj))
            {
                list.Add(obj);
            }
        }
        public static void AddRangeCE<T>(this List<T> list, IList<T> objs)
        {
            // Duplicates within objs are dropped as well, because each add checks the list as it
            // has grown so far.
            foreach (var item in objs)
            {
                list.AddCE(item);
            }
        }
        public static void AddRange<T>(this IList<T> list, IEnumerable objs)
        {
            foreach (var item in objs)
            {
                // Each element is cast to T at run time. An element of another type throws
                // InvalidCastException after the earlier ones have already been added.
                list.Add((T)item);
            }
        }
        public static string ToStringJoin<T>(this IList<T> list, string join = "")
        {
            string values = "";
            // Example: [1, 2, 3] with "," gives "1,2,3", and an empty list gives "". A null
            // element adds nothing but still gets its separator.
            for (int i = 0; i < list.Count; i++)
            {
                values += list[i];
                if (i < list.Count - 1)
                {
                    values += join;
                }
            }
            return values;
        }
        public static string ToStringJoin<T>(this IList<T> list, Func<T, string> select, string join)
        {
            string values = "";
            for (int i = 0; i < list.Count; i++)
            {
                values += select(list[i]);
                if (i < list.Count - 1)
                {
                    values += join;
                }
            }
            return values;
        }
        public static Dictionary<string, List<T>> DictionaryGroupBy<T>(this IList<T> list, Func<T, string> select)
        {
            // Keys come from select in list order, and each item is filed under its key through
            // AddCEList.
            Dictionary<string, List<T>> newDictionary = new Dictionary<string, List<T>>();
            foreach (var item in list)
            {
                newDictionary.AddCEList(select(item), item);
            }
            return newDictionary;
        }
        public static Dictionary<K, List<T>> DictionaryGroupATBy<K,T>(this IList<T> list, Func<T, K> select)
        {
            Dictionary<K, List<T>> newDictionary = new Dictionary<K, List<T>>();
            foreach (var item in list)
            {
                newDictionary.AddCEList(select(item), item);
            }
            return newDictionary;
        }
        public static Dictionary<string, List<T>> DictionaryGroupBy<T>(this IList<T> list, Dictionary<string, List<T>> group, Func<T, string> select)
        {
            // Fills and returns the caller's dictionary rather than a new one, so groups already
            // in it are extended.
            foreach (var item in list)
            {
                group.AddCEList(select(item), item);
            }
            return group;
        }


        /// <summary>
        /// 转矩阵相反格式 行变列
        /// </summary>
        public static T[,] ToMatrixTransposed<T>(this List<T> showList, int lineCount = 6)
        {
            // Rows are lineCount wide and the last row may be shorter, so its missing cells get
            // default. Example: 8 items with lineCount 6 give a 2-by-6 matrix with four default
            // cells. That matrix goes through TransposedMatrix before it is returned.
            List<List<T>> rows = showList.GetRows(lineCount);
            T[,] matrix = new T[rows.Count, lineCount];

            for (int r = 0; r < matrix.GetRowCount(); r++)
            {
                for (int c = 0; c < matrix.GetColumnCount(); c++)
                {
                    if (c < rows[r].Count)
                    {
                        matrix[r, c] = rows[r][c];
                    }
                    else
                    {
                        matrix[r, c] = default;
                    }
                }
            }


            return matrix.TransposedMatrix();
        }
        public static void AddRange<T, S>(this List<T> list, IEnumerable<S> nowList) where S : T
        {
            foreach (var item in nowList)
            {
                list.Add(item);
            }
        }
        
        public static List<string> ToStringList<T>(this List<T> list)
        {
            List<string> newList = new List<string>();
            foreach (var item in list)
            {
                // A null element throws NullReferenceException here.
                newList.Add(item.ToString());
            }
            return newList;
        }

        /// <summary>
        /// 把类型转为父类型
        /// </summary>
        public static List<P> ToParentList<T, P>(this List<T> list) where T : P
        {
            List<P> p = new List<P>();
            foreach (var item in list)
            {
                // The constraint T : P makes each add an implicit upcast, so none of the adds can
                // fail on type.
                p.Add(item);
            }
            return p;
        }

        /// <summary>
        /// 元素查找方法 返回查找到的元素或默认值 如果找到多个则返回第一个
        /// </summary>
        public static S Find<T, S>(this List<T> list, Predicate<S> match) where S : T
        {
            // Elements not of type S are skipped. If nothing matches, List.Find gives default(T),
            // and the cast turns that into null or default.
            return (S)list.Find(item => item is S && match((S)item));
        }


        public static T GetRandom<T>(this List<T> list)
        {
            if (list.Count == 0)
                return default;
            // The int form of Random.Range excludes its upper bound, so any index from 0 to Count
            // - 1 can be drawn.
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
        /// <summary>
        /// 返回栏位内指定数目的不相同元素数组,若超过返回全部元素
        /// </summary>
        public static List<T> GetRandoms<T>(this List<T> list, int count)
        {
            // Draws from a copy, so the caller's list is left untouched. A count above the list
            // size returns every element in random order, and a count of zero or less returns an
            // empty list.
            List<T> from = new List<T>(list);
            List<T> to = new List<T>();
            RandomMoveTo(count, from, to);
            return to;
        }
        /// <summary>
        /// 从from随机移动number个数到to
        /// </summary>
        public static void RandomMoveTo<T>(int number, List<T> from, List<T> to)
        {
            // Picks without replacement: each drawn element is removed from the source, and the
            // loop stops early once the source is empty.
            for (int i = 0; i < number; i++)
            {
                if (from.Count == 0)
                    break;
                int index = UnityEngine.Random.Range(0, from.Count);
                to.Add(from[index]);
                from.RemoveAt(index);
            }
        }
        /// <summary>
        /// 按每行最大数目拆分为多行
        /// </summary>
        public static List<List<T>> GetRows<T>(this List<T> list, int lineMax)
        {


            // Asks GetRow for the next page until it comes back empty. Example: 7 items with
            // lineMax 3 give rows of 3, 3 and 1. A lineMax of 0 returns no rows.
            List<List<T>> rows = new List<List<T>>();
            List<T> belong = new List<T>();
            int pageIndex = 0;
            bool flag = false;
            while (!flag)
            {
                belong = list.GetRow(pageIndex, lineMax);
                pageIndex++;
                if (belong.Count != 0)
                {
                    rows.Add(belong);
                }
                else
                    flag = true;
            }
            return rows;

        }

        public static List<T> GetRow<T>(this List<T> list, int pageIndex, int pageCount)
        {
            List<T> rows = new List<T>();
            int startIndex = pageIndex * pageCount;
            // number is zero or negative once startIndex reaches the end, and the guard then
            // returns an empty list. Example: 7 items, pageIndex 2, pageCount 3 give start 6 and
            // number 1. GetRange returns a new list, so callers can add to it without touching the
            // source.
            int number = Mathf.Min(list.Count - startIndex, pageCount);
            if (number <= 0)
                return rows;
            rows = list.GetRange(startIndex, number);
            return rows;
        }
        public static List<List<T>> GetColumns<T>(this List<T> list, int lineMax)
        {
            List<List<T>> columns = new List<List<T>>();
            // Each of the first lineMax - 1 columns takes Count / lineMax consecutive items, and
            // the last column takes the rest. Example: 7 items with lineMax 3 give columns of 2, 2
            // and 3. A lineMax of 0 throws DivideByZeroException.
            int columnMax = list.Count / lineMax;
            for (int i = 0; i < lineMax; i++)
            {
                List<T> newColumn = new List<T>();
                int max = columnMax;
                if (i == lineMax - 1)
                {
                    max = (list.Count - i * columnMax);
                }
                for (int j = 0; j < max; j++)
                {
                    int num = i * columnMax + j;
                    newColumn.Add(list[num]);
                }
                columns.Add(newColumn);
            }

            return columns;

        }
        public static List<T> GetColumn<T>(this List<T> value, int lineCount, int columnIndex)
        {
            List<T> items = new List<T>();
            int index = columnIndex;
            int row = 0;
            // Reads one column of a row-major grid lineCount wide: columnIndex 1 with lineCount 3
            // reads indexes 1, 4, 7 for as long as they exist.
            while ((index = row * lineCount + columnIndex) < value.Count)
            {
                items.Add(value[index]);
                row++;
            }
            return items;
        }

        /// <summary>
        /// 按每页数目分页,若不足补新元素
        /// </summary>
        public static List<List<T>> GetPages<T>(this List<T> list, int pageCount) where T : new()
        {


            List<List<T>> pages = new List<List<T>>();
            List<T> belong = new List<T>();
            int pageIndex = 0;
            while (true)
            {
                // Stops at the first empty page. GetPage pads only when items remain, so the loop
                // ends right after the last partial page.
                belong = list.GetPage(pageIndex, pageCount);
                if (belong.Count == 0)
                    break;
                pages.Add(belong);
                pageIndex++;
            }
            return pages;

        }
        public static List<T> GetPage<T>(this List<T> list, int pageIndex, int pageCount) where T : new()
        {
            int startIndex = pageIndex * pageCount;

            int number = list.Count - startIndex;
            List<T> rows = list.GetRow(pageIndex, pageCount);
            // Pads only a page that holds some items. Example: 7 items with pageCount 3 make page
            // 2 one item plus two new T(). A full page leaves the loop condition false from the
            // start.
            for (int i = 0; number > 0 && i < pageCount - number; i++)
            {
                rows.Add(new T());
            }
            return rows;
        }

        public static string GetLog<T>(this List<T> list)
        {
            string str = "";
            for (int i = 0; i < list.Count; i++)
            {
                str += list[i];
                if (i < list.Count - 1)
                {
                    str += ",";
                }
            }
            // Wraps the joined text in braces, so [1, 2] gives "{1,2}".
            return "{" + str + "}";
        }
        public static string GetJsonLog<T>(this List<T> list)
        {
            string str = "";
            for (int i = 0; i < list.Count; i++)
            {
                // Each element's JsonUtil output goes inside square brackets, and a null element
                // is written as "[null]".
                str += $"[{(list[i] == null ? "null" : JsonUtil.ToJson(list[i]))}]";
                if (i < list.Count - 1)
                {
                    str += ",";
                }
            }
            return "{" + str + "}";
        }



        public static void AverageWeightList(float maxWeigth, List<float> weights)
        {
            // Splits what is left of maxWeigth after the nonzero weights equally among the zero
            // entries, in place. Example: max 100 with [20, 0, 30, 0] leaves 50, so each zero
            // becomes 25. Nothing changes when the remainder is zero or negative.
            float w = maxWeigth;
            int num = weights.Count;
            for (int i = 0; i < weights.Count; i++)
            {
                if (weights[i] != 0)
                {
                    num--;
                }
                w -= weights[i];
            }
            if (w <= 0)
                return;
            float weigthOne = w / num;
            for (int i = 0; i < weights.Count; i++)
            {
                if (weights[i] == 0)
                {
                    weights[i] = weigthOne;
                }
            }
        }
        public static float GetPersents<T>(this List<T> list, int index)
        {
            // Returns the element's share of the parsed sum: [1, 3] at index 1 gives 0.75. A zero
            // sum returns 0.
            float summation = list.ListSum();
            if (summation != 0)
                return float.Parse(list[index].ToString()) / summation;
            else
                return 0;
        }
        public static float ListSum<T>(this List<T> list)
        {
            float summation = 0f;
            foreach (var item in list)
            {
                // Parsing uses the element's ToString in the current culture. At the first element
                // that does not parse, the method logs and returns the sum of the elements before
                // it.
                if (float.TryParse(item.ToString(), out float item2))
                {
                    summation += item2;
                }
                else
                {
                    Debug.Log("类型无法转换");
                    break;
                }

            }
            return summation;
        }
        public static List<T> RandomSortList<T>(this List<T> list)
        {
            // Swaps each position with a random index across the whole list, in place, and returns
            // the same list instance.
            for (int i = 0; i < list.Count; i++)
            {
                T obj = list[i];
                int newIndex = UnityEngine.Random.Range(0, list.Count);
                list[i] = list[newIndex];
                list[newIndex] = obj;
            }
            return list;
        }
        public static T Max<T>(this List<T> list) where T : IComparable
        {
            List<T> items = new List<T>();
            items.AddRange(list);
            // Sorts a copy, so the caller's order is kept. An empty list throws
            // ArgumentOutOfRangeException at the index.
            items.Sort();
            return items[list.Count - 1];
        }
        /// <summary>
        /// 根据权重 随机一个元素 
        /// </summary>
        /// <param name="list">元素列表</param>
        /// <param name="maxWeight">所有权重总和</param>
        /// <param name="weights">按照顺序传入 </param>
        /// <returns></returns>
        public static T GetRandom<T>(this List<T> list, float maxWeight, params float[] weights)
        {
            T returnItem = default;
            string weightString = "";
            if (list.Count == 0)
            {
                weightString = "链表为空 返回默认值";
                return returnItem;
            }
            if (list.Count == 1)
            {
                returnItem = list[0];
                weightString = "链表只有一个元素 直接返回其值";
                return returnItem;
            }
            // The float form of Random.Range can return maxWeight itself.
            float weitgRandom = UnityEngine.Random.Range(0, maxWeight);
            float nowWeightSum = 0;
            List<float> ws = new List<float>(weights);
            // Elements without a given weight share equally what remains of maxWeight. Example: 4
            // items, maxWeight 100, weights 50 and 30 give ws = 50, 30, 10, 10. Weights beyond the
            // list's length are never read.
            int lastNum = list.Count - weights.Length;
            if (lastNum > 0)
            {
                float wList = maxWeight - weights.Summation();
                float oneW = wList * 1f / lastNum;
                for (int i = 0; i < lastNum; i++)
                {
                    ws.Add(oneW);
                }
            }
            weightString = "权重序列：";
            for (int i = 0; i < ws.Count; i++)
            {
                weightString = weightString + i + ":" + ws[i] + " ";
            }
            weightString = weightString + "目标大小：" + weitgRandom + " ";
            for (int i = 0; i < list.Count; i++)
            {
                // ws always has at least list.Count entries, so indexing cannot run past it.
                // Example: a draw of 85 passes the running sums 50 and 80 and picks index 2. If
                // the running sum never reaches the draw, default is returned.
                nowWeightSum += ws[i];
                if (weitgRandom <= nowWeightSum)
                {
                    returnItem = list[i];
                    weightString = weightString + "最终结果索引：" + i + "(" + returnItem + ")";
                    break;
                }
            }
            return returnItem;
        }

        /// <summary>
        /// 根据权重 随机一个元素 
        /// </summary>
        /// <param name="list">元素列表</param>
        /// <param name="maxWeight">所有权重总和</param>
        /// <param name="weights">按照顺序传入 </param>
        /// <returns></returns>
        public static T GetRandom<T>(this List<T> list, Func<int,int, int> onCheckRandom, int maxWeight, params float[] weights)
        {
            T returnItem = default;
            string weightString = "";
            if (list.Count == 0)
            {
                weightString = "链表为空 返回默认值";
                return returnItem;
            }
            if (list.Count == 1)
            {
                returnItem = list[0];
                weightString = "链表只有一个元素 直接返回其值";
                return returnItem;
            }
            // The draw comes from the caller's onCheckRandom with bounds 0 and maxWeight, so the
            // caller decides the distribution and whether the bounds are inclusive. The weight
            // table and the running-sum walk match the other overload.
            float weitgRandom = onCheckRandom.Invoke(0, maxWeight);
            float nowWeightSum = 0;
            List<float> ws = new List<float>(weights);
            int lastNum = list.Count - weights.Length;
            if (lastNum > 0)
            {
                float wList = maxWeight - weights.Summation();
                float oneW = wList * 1f / lastNum;
                for (int i = 0; i < lastNum; i++)
                {
                    ws.Add(oneW);
                }
            }
            weightString = "权重序列：";
            for (int i = 0; i < ws.Count; i++)
            {
                weightString = weightString + i + ":" + ws[i] + " ";
            }
            weightString = weightString + "目标大小：" + weitgRandom + " ";
            for (int i = 0; i < list.Count; i++)
            {
                nowWeightSum += ws[i];
                if (weitgRandom <= nowWeightSum)
                {
                    returnItem = list[i];
                    weightString = weightString + "最终结果索引：" + i + "(" + returnItem + ")";
                    break;
                }
            }
            return returnItem;
        }

        public static void InsertRandom<T>(this List<T> list, T item)
        {
            // The exclusive int bound means the item is never placed after the last element. On an
            // empty list Range(0, 0) returns 0, so the item goes in at index 0.
            list.Insert(UnityEngine.Random.Range(0, list.Count), item);
        }
        public static int GetInt<T>(this List<T> list, int index)
        {
            // int.Parse throws FormatException for text such as "2.5".
            return int.Parse(list[index].ToString());
        }

     
    }
}
