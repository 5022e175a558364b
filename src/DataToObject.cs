/*
 * Turns the rows that DataLoad holds for a table into typed records and caches them under the
 * record class's simple name, so a table must be registered under the same name as its class, such
 * as Stage_Data. Because the dictionary is a static field of a generic class, each closed type
 * DataToObject<T> has its own dictionary holding at most that one entry. InitData must run before
 * any lookup, which otherwise throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 将数据转化成对应对象
/// </summary>
public class DataToObject<T> where T : DataBase, new()
{
    public static Dictionary<string, List<T>> databaseDic = new Dictionary<string, List<T>>();
    public static void InitData()
    {
        string classname = typeof(T).Name;
        // Repeat calls for the same type do nothing; the cached list is never rebuilt.
        if (!databaseDic.ContainsKey(classname))
        {
            List<T> dataList = new List<T>();
            for (int i = 0; i < Singletone<DataLoad>.Instance.DataBase_TxtDic[classname].tbl_data.Count; i++)
            {
                T t = new T();
                t.InitData(Singletone<DataLoad>.Instance.DataBase_TxtDic[classname].tbl_data[i]);
                dataList.Add(t);
            }
            databaseDic.Add(typeof(T).Name, dataList);
        }
    }

    /// <summary>
    /// 根据ID返回一个关卡数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static T GetDataForID(int id)
    {
        // Linear scan returning the first record with that ID, or null when none matches.
        return databaseDic[typeof(T).Name].Find(delegate (T p) { return p.ID == id; });
    }

    /// <summary>
    /// 根据匹对关卡
    /// </summary>
    /// <param name="match"></param>
    /// <returns></returns>
    public static T GetDataForMatch(Predicate<T> match)
    {
        return databaseDic[typeof(T).Name].Find(match);
    }

    /// <summary>
    /// 根据匹对关卡列表
    /// </summary>
    /// <param name="match"></param>
    /// <returns></returns>
    public static List<T> GetDataListForMatch(Predicate<T> match)
    {
        return databaseDic[typeof(T).Name].FindAll(match);
    }

    /// <summary>
    /// 获取该字典所有数据
    /// </summary>
    /// <returns></returns>
    public static List<T> GetDataAllList()
    {
        return databaseDic[typeof(T).Name];
    }
}
