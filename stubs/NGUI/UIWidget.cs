// NGUI replacement: the widgets (UIWidget, UISprite, UILabel, UITexture); a widget's size is its transform's localScale.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>Size in the widget's local space before its localScale is applied.</summary>
    public virtual Vector2 relativeSize { get { return Vector2.one; } }

    /// <summary>The local-space rectangle the widget covers (min, max), placed by its pivot.</summary>
    internal void GetLocalRect(out Vector2 min, out Vector2 max)
    {
        Vector2 size = relativeSize;
        int col = (int)pivot % 3, row = (int)pivot / 3;
        // Left pivots span x 0..1, centred ones -0.5..0.5, right ones -1..0; top rows span y -1..0.
        min = new Vector2(-0.5f * col * size.x, -(1f - 0.5f * row) * size.y);
        max = min + size;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    Material mMaterial;

    public Material material
    {
        get
        {
            if (mMaterial == null) mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
            return mMaterial;
        }
        set { mMaterial = value; }
    }

    public Texture mainTexture
    {
        get { return material.mainTexture; }
        set { material.mainTexture = value; }
    }
}

public class UILabel : UIWidget
{
    /// <summary>Advance of one character in units of the font size (the label's localScale.x is the font's pixel size).</summary>
    const float CharWidth = 0.5f;

    string mText = "";
    public int lineWidth;
    public int maxLineCount;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>x: the longest printed line in font-size units; y: the number of printed lines.</summary>
    public override Vector2 relativeSize
    {
        get
        {
            List<string> lines = WrapLines();
            int longest = 0;
            foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
            return new Vector2(longest * CharWidth, Mathf.Max(1, lines.Count));
        }
    }

    List<string> WrapLines()
    {
        string plain = StripColorTags(mText);
        float scale = Mathf.Abs(transform.localScale.x);
        int maxChars = (lineWidth > 0 && scale > 0f) ? Mathf.Max(1, Mathf.FloorToInt(lineWidth / (scale * CharWidth))) : int.MaxValue;
        List<string> lines = new List<string>();
        foreach (string paragraph in plain.Split('\n'))
        {
            string line = "";
            foreach (string word in paragraph.Split(' '))
            {
                string candidate = line.Length == 0 ? word : line + " " + word;
                if (candidate.Length <= maxChars || line.Length == 0)
                {
                    line = candidate;
                }
                else
                {
                    lines.Add(line);
                    line = word;
                }
                // A word longer than a whole line is broken.
                while (line.Length > maxChars)
                {
                    lines.Add(line.Substring(0, maxChars));
                    line = line.Substring(maxChars);
                }
            }
            lines.Add(line);
        }
        if (maxLineCount > 0 && lines.Count > maxLineCount) lines.RemoveRange(maxLineCount, lines.Count - maxLineCount);
        return lines;
    }

    /// <summary>Removes NGUI colour tags: [rrggbb] and [-].</summary>
    static string StripColorTags(string s)
    {
        StringBuilder sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '[')
            {
                if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') { i += 2; continue; }
                if (i + 7 < s.Length && s[i + 7] == ']' && IsHex(s, i + 1, 6)) { i += 7; continue; }
            }
            sb.Append(s[i]);
        }
        return sb.ToString();
    }

    static bool IsHex(string s, int start, int count)
    {
        for (int i = start; i < start + count; i++)
            if (!System.Uri.IsHexDigit(s[i])) return false;
        return true;
    }
}
