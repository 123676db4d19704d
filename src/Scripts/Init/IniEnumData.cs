/*
 * Scans its own source file for lines that mention m_cfgName and trims each match to the text
 * before '='. LoadFromLua sets a fixed name and then runs that scan. GetValue asks GetIndex for
 * three column indices, and Destroy logs the public field names through reflection.
 */
using System.IO;
using UnityEngine;
using System;
using System.Reflection;


public class IniEnumData
{
    public string m_cfgName;
    public bool Load()
    {
        // The path points at a .cs script under Application.dataPath, not at a built asset: a built
        // player has no such file, and Load answers false.
        string path = Application.dataPath + "/Scripts/Init/IniEnumData.cs";
        if (!File.Exists(path))
        {
            return false;
        }
        string strLine = "";
        // The file is decoded as GB2312 unless a byte order mark says otherwise, because the third
        // argument turns on detection.
        StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312"), true);
        while ((strLine = sr.ReadLine()) != null)
        {
           
            // Reading stops at the first line containing "new", so only lines above it are checked
            // for the name.
            if (strLine.Contains("new"))
            {
                break;
            }
            // m_cfgName must be set before this point, because String.Contains throws
            // ArgumentNullException for a null argument.
            if(strLine.Contains(m_cfgName))
            {
                // For a line "a = 1;", the split keeps "a " and removing spaces and tabs leaves
                // "a"; the next read then replaces it.
                strLine = strLine.Split('=')[0];
                strLine = strLine.Replace(" ", "");
                strLine = strLine.Replace("\t", "");
            }
        }
        sr.Close();
        return true;

    }
    //为表类赋值
    public bool LoadFromLua(TextAsset txt)
    {
        // The name is overwritten before Load runs, so the scan uses this fixed value and the
        // result is exactly Load's answer.
        m_cfgName = "abc";
        if(!Load())
        {
            return false;
        }
        return true;
    }

    //销毁一个类
    public void Destroy()
    {
        Type t = GetType();
        // Only public instance fields are listed, so here the log shows m_cfgName and nothing is
        // changed.
        FieldInfo[] fieldInfo = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
        foreach(FieldInfo fi in fieldInfo)
        {
            Debug.Log(fi.Name);
        }
    }

    public string GetValue(string id, string condition, string ret)
    {
        int idIndex, conIndex, retIndex;
        if(!GetIndex(out idIndex, out conIndex, out retIndex, id, condition, ret))
        {
            return "invalid";
        }

        return "invalid";
    }

    //获取每列的Index
    private bool GetIndex(out int idIndex, out int conIndex, out int retIndex, string id, string condition, string ret)
    {
        // All three indices start at -1, so the check below is taken: GetIndex logs the three
        // values and answers false.
        idIndex = -1; conIndex = -1; retIndex = -1;

        if(idIndex < 0 || conIndex < 0 || retIndex < 0)
        {
            Debug.LogError("Id :" + idIndex + "Condition :" + conIndex + "Ret :" + retIndex + "GetIndex Fail!");
            return false;
        }
        return true;

    }
}
