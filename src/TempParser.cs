/*
 * Exports a loaded topic as a plain HTML page in the project's data folder. Doit loads the topic
 * through TopicManipulator and walks its lessons, parts and steps, giving each level a smaller
 * font size from 5 down to 1. It then converts line breaks and writes the page to a file named
 * after the topic title, replacing any file already there.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text.RegularExpressions;

public class TempParser : MonoBehaviour{

    public static void Doit(string file)
    {
        Topic topic = TopicManipulator.LoadTopic(file);
        string st = "<html><head><META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>\n";
        st += "<font size=5>" + topic.data.title + "</font>\n";
        foreach(Lesson l in topic.data.lessons)
        {
            st += "<font size=4>" + l.title + "</font>\n";
            foreach(Part p in l.parts)
            {
                st += "<font size=3>"  +p.title + "</font>\n";
                foreach (Step s in p.steps)
                {
                    Debug.Log(s.text);
                    // The pattern drops bracketed runs of hex digits, so "Turn [a0] left" becomes
                    // "Turn  left"; only step titles and texts are stripped, not lesson or part
                    // titles.
                    Debug.Log(Regex.Replace(s.text, @"\[[0-9a-f]*\]", string.Empty, RegexOptions.IgnoreCase));
                    st += "<font size=2>"  +Regex.Replace( s.title, @"\[[0-9a-f]*\]", string.Empty, RegexOptions.IgnoreCase) + "</font>\n";
                    st +="<font size=1>" + Regex.Replace(s.text, @"\[[0-9a-f]*\]", string.Empty, RegexOptions.IgnoreCase) + "</font>\n";
                }
            }
        }
        st += "</body></html>";
        st = st.Replace("\n", "<br>");
        // Real newlines are converted first, then any literal backslash-n pairs left in the topic
        // text.
        st = st.Replace("\\n", "<br>");

        string name = topic.data.title;
        StreamWriter writer;
        FileInfo info = new FileInfo(Application.dataPath + "/" + name + ".html");
        if(!info.Exists)
        {
            writer = info.CreateText();
        }
        else
        {
            info.Delete();
            writer = info.CreateText();
        }
        writer.Write(st);
        writer.Close();

        Debug.Log("File saved under " + Application.dataPath + " with name " + name);
    }
}
