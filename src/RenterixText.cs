/*
 * Lays out dialogue with ruby readings and types it into a fixed stack of Text lines, each paired
 * with a ruby line. SetText splits the input at newlines, strips ruby tags into RubyData records,
 * wraps lines using TextGenerator measurements, and repeats open rich text tags on every wrapped
 * line. Update reveals one visible character per m_textTimer seconds and places each reading once
 * its base is shown. When every slot is full it waits until OnClick scrolls up a line.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class RenterixText : MonoBehaviour {
    public Text[] m_mainText;
    public Text[] m_rubyText;

    private RectTransform m_rect = null;
    private RectTransform m_rubyRect = null;
    private float m_width;
    private List<string> m_text;
    private List<string> m_richText;
    float m_rubySpaceWidth;

    //ルビデータ
    private class RubyData {
        /// <summary>
        /// After SetText, line is the wrapped line index, and start and end are character offsets
        /// within that line. startX is the centred left edge of the reading, measured from the
        /// box's left side.
        /// </summary>
        public string text;
        public int line;
        public int start;
        public int end;
        public float startX;
    }

    private List<RubyData> m_rubyData = new List<RubyData>();

    /// <summary>
    /// m_drawLine indexes m_text, and m_writeLine is the Text slot being filled. m_drawCount counts
    /// the characters revealed so far, and m_drawRuby is the next ruby to place.
    /// </summary>
    float m_timer;
    int m_drawLine;
    int m_writeLine;
    int m_drawCount;
    int m_drawRuby;
    float m_textTimer = 0.05f;
    
    public void SetTextTime(float t){
        m_textTimer = t;
    }


	// Use this for initialization
	void Start () {
        Init();
	}

    public void Init(){
        if (m_rect == null){
            m_rect = m_mainText[0].GetComponent<RectTransform>();
            m_rubyRect = m_rubyText[0].GetComponent<RectTransform>();
            m_width = m_rect.rect.width;

            TextGenerator generator = new TextGenerator();
            // Measures one full-width space, which DrawRuby uses as the padding unit to push
            // readings to their x position.
            generator.Populate("　 ", m_rubyText[0].GetGenerationSettings(m_rubyRect.sizeDelta));
            UICharInfo[] c = generator.GetCharactersArray();
            m_rubySpaceWidth = c[1].cursorPos.x - c[0].cursorPos.x;
        }
    }

    public void SetText(string text)
    {
        Init();
        TextGenerator generator = new TextGenerator();

        List < string > list = new List<string>();

        int pos = 0;
        while(true){
            int n = text.IndexOf("\n", pos);
            if(n<0){
                list.Add(text.Substring(pos));
                break;
            }
            list.Add(text.Substring(pos,n-pos));
            pos = n + 1;
        }

        //ルビを探す
        m_rubyData = new List<RubyData>();
        for (int ii = 0; ii < list.Count; ii++)
        {
            pos = 0;
            while(true){
                // Each tag is removed as soon as it is found, so every search restarts at the line
                // start and finds the next ruby in order.
                int sc = list[ii].IndexOf("<ruby=");
                if (sc < 0){
                    break;
                }
                int ec = list[ii].IndexOf(">",sc);
                if(ec<0){
                    break;
                }

                //エンドタグを探す
                RubyData data = new RubyData();
                data.line = ii;
                data.text = list[ii].Substring(sc+6,ec-sc-6);
                list[ii] = list[ii].Remove(sc, ec - sc + 1);

                // Offsets count characters of the line with ruby tags removed. For example,
                // <ruby=かん>漢</ruby>字 becomes 漢字 with start 0 and end 1. Without a closing tag, the
                // reading runs to the line end.
                data.start = sc;
                int end = list[ii].IndexOf("</ruby>");
                if(end<0){
                    data.end = list[ii].Length;
                }else{
                    data.end = end;
                    list[ii] = list[ii].Remove(end, 7);
                }

                //保存
                m_rubyData.Add(data);
            }
        }

        //改行で分割
        m_text = new List<string>();
        int rubyCount = 0;
        for (int ii = 0; ii < list.Count; ii++){
            m_mainText[0].text = list[ii];
            generator.Populate(list[ii],m_mainText[0].GetGenerationSettings(m_rect.sizeDelta));
            UICharInfo[] info = generator.GetCharactersArray();
            float removeW = 0.0f;
            int currentCount = 0;
            for (int jj = 0; jj < info.Length; jj++){
                // cursorPos.x is measured from the box centre, so adding half the width gives the
                // distance from the left edge. removeW is the left edge of the current wrapped
                // piece, and a character whose right edge passes the width starts a new piece.
                if (info[jj].cursorPos.x+info[jj].charWidth+m_width/2-removeW > m_width){
                    if(jj<list[ii].Length){
                        // A comma or full stop stays on the line it follows rather than opening
                        // the next line.
                        if (list[ii][jj] == '。' || list[ii][jj] == '、' || list[ii][jj] == '，' || list[ii][jj] == ','){
                            //行移動なら句読点先へ進める
                            jj++;
                        }
                    }

                    m_text.Add(list[ii].Substring(currentCount,jj-currentCount));
                    removeW = info[jj].cursorPos.x+m_width/2;
                    currentCount = jj;
                }
                //ルビ座標
                if (m_rubyData.Count > rubyCount && m_rubyData[rubyCount].line == ii && m_rubyData[rubyCount].start == jj){
                    // The piece containing this ruby has not been added yet, so its index is the
                    // current count of m_text.
                    m_rubyData[rubyCount].line = m_text.Count;
                    m_rubyData[rubyCount].startX = info[jj].cursorPos.x+m_width/2 - removeW;
                    int end = m_rubyData[rubyCount].end;
                    if(end>=info.Length - 1){
                        end = info.Length - 1;
                    }
                    // Width of the base text from its start to its end character, capped so the
                    // span stays inside the line.
                    float len = info[end].cursorPos.x - info[jj].cursorPos.x;
                    if(m_rubyData[rubyCount].startX+len>m_width){
                        len = m_width - m_rubyData[rubyCount].startX;
                    }

                    m_rubyData[rubyCount].start -= currentCount;
                    m_rubyData[rubyCount].end -= currentCount;

                    //中央揃え
                    generator = new TextGenerator();
                    string rubyText = m_rubyData[rubyCount].text;
                    generator.Populate(rubyText, m_rubyText[0].GetGenerationSettings(m_rubyRect.sizeDelta));
                    UICharInfo[] c = generator.GetCharactersArray();
                    float width = c[c.Length - 1].cursorPos.x + c[c.Length - 1].charWidth - c[0].cursorPos.x;

                    // Centres the reading over its base: a 40-wide base at x 100 with a 30-wide
                    // reading gives startX 105.
                    m_rubyData[rubyCount].startX = m_rubyData[rubyCount].startX + len / 2 - width / 2;

                    rubyCount++;
                }
            }
            m_text.Add(list[ii].Substring(currentCount));
        }

        //テキストにリッチテキストタグを挿入する
        List<string> rich = new List<string>();
        // Each wrapped line must be valid rich text on its own, so tags still open from earlier
        // lines are reopened at its start and closed at its end. For example, <color=red>ab
        // followed by cd</color> becomes <color=red>ab</color> and <color=red>cd</color>.
        for (int ii = 0; ii < m_text.Count; ii++)
        {
            pos = 0;
            for (int jj = rich.Count - 1; jj >= 0; jj--){
                m_text[ii] =rich[jj]+ m_text[ii];
                pos += rich[jj].Length;
            }
    
            while(true){
                int sc = m_text[ii].IndexOf("<",pos);
                if(sc<0){
                    break;
                }
                // A slash right after < marks a closing tag, which pops the latest open tag. Any
                // other tag is pushed.
                int slash = m_text[ii].IndexOf("/",sc);
                if (slash == sc + 1){
                    //終了
                    if(rich.Count>0){
                        rich.RemoveAt(rich.Count-1);
                    }
                    pos = sc+1;
                }else{
                    //持続
                    int ec = m_text[ii].IndexOf(">",sc);
                    if(ec<0){
                        break;
                    }
                    rich.Add(m_text[ii].Substring(sc,ec-sc+1));
                    pos = ec;
                }
            }
            for (int jj = rich.Count - 1; jj >= 0; jj--)
            {
                m_text[ii] = m_text[ii] + GetRichEndString(rich[jj]);
            }
        }

        // Resets typing to the first line, first character and first ruby.
        ClearText();
        m_richText = new List<string>();

        m_drawLine = 0;
        m_writeLine = 0;
        m_timer = 0.0f;
        m_drawRuby = 0;
        m_drawCount = 0;
    }

    //テキスト削除
    public void ClearText(){
        for (int ii = 0; ii < m_mainText.Length; ii++){
            m_mainText[ii].text = "";
            m_rubyText[ii].text = "";
        }
    }

    //リッチテキストタグの終了
    public string GetRichEndString(string rich){
        // Turns an opening tag into its closing tag by cutting out the value: <color=#fff> becomes
        // </color> and <b> becomes </b>.
        int pos = rich.IndexOf("=");
        if(pos>=0){
            rich = rich.Remove(pos,rich.Length-pos-1);
        }
        return "</"+rich.Substring(1);
    }

    //出力を終えたか
    public bool IsEnd(){
        if (m_drawLine >= m_text.Count){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only once all text is written. When every slot is full, it scrolls lines and
    /// rubies up by one and frees the bottom slot. Otherwise a huge timer makes the next Update
    /// finish every line that still fits.
    /// </summary>
    public bool OnClick(){
        if (m_drawLine >= m_text.Count){
            return true;
        }
        if (m_writeLine >= m_mainText.Length){
            for (int ii = 0; ii < m_mainText.Length - 1; ii++){
                m_mainText[ii].text = m_mainText[ii+1].text;
                m_rubyText[ii].text = m_rubyText[ii+1].text;
            }
            m_mainText[m_mainText.Length - 1].text = "";
            m_rubyText[m_rubyText.Length - 1].text = "";
            m_timer = 0.0f;
            m_drawCount = 0;
            m_writeLine--;
        }else{
            m_timer = 10000.0f;
        }

        return false;
    }

    //ルビ描画
    public void DrawRuby(int no){
        string str = m_rubyText[m_writeLine].text;

        TextGenerator generator = new TextGenerator();
        generator.Populate(str, m_rubyText[0].GetGenerationSettings(m_rubyRect.sizeDelta));
        UICharInfo[] info = generator.GetCharactersArray();
        float len = info[info.Length - 1].cursorPos.x + info[info.Length - 1].charWidth - info[0].cursorPos.x;

        // Pads with full-width spaces from the end of the readings already on this line to startX.
        // Readings ending at 50, a startX of 105 and a 20-wide space give 2 spaces, with the
        // fraction dropped.
        int count = (int)((m_rubyData[no].startX - len)/ m_rubySpaceWidth);
        for(int ii = 0; ii < count;ii++){
            str += "　";
        }

        str += m_rubyData[no].text;
        
        m_rubyText[m_writeLine].text = str;
    }

	// Update is called once per frame
	void Update () {
        if(m_text==null){
            return;
        }
        if (m_drawLine < m_text.Count&&m_writeLine<m_mainText.Length){
            m_timer += Time.deltaTime;
            bool draw = false;
            // Time is spent only per visible character. Finishing a line costs nothing, so
            // leftover time carries straight into the next line.
            while(m_timer>m_textTimer){
                if (m_drawCount >= m_text[m_drawLine].Length){
                    //一行出力完了
                    m_mainText[m_writeLine].text = m_text[m_drawLine];
                    m_richText.Clear();
                    draw = false;
                    while(m_drawRuby<m_rubyData.Count)
                    {
                        if(m_rubyData[m_drawRuby].line!=m_drawLine){
                            break;
                        }
                        DrawRuby(m_drawRuby);
                        m_drawRuby++;
                    }
                    m_drawLine++;
                    m_writeLine++;
                    // Stops when the text ends or every slot is filled, and OnClick scrolls to
                    // continue.
                    if (m_drawLine >= m_text.Count || m_writeLine >= m_mainText.Length){
                        break;
                    }
                    m_drawCount = 0;
                }else{
                    //文字タグを探す
                    if(m_text[m_drawLine][m_drawCount]=='<'){
                        
                        int end = m_text[m_drawLine].IndexOf(">",m_drawCount);
                        if(end>=0){
                            // Tags are pushed or popped without spending time, so markup never
                            // shows half-typed. A closing tag with nothing open is typed as
                            // ordinary text.
                            if(m_text[m_drawLine][m_drawCount+1]=='/'){
                                //エンドタグ
                                if (m_richText.Count > 0){
                                    m_richText.RemoveAt(m_richText.Count - 1);
                                    m_drawCount = end+1;
                                    continue;
                                }
                            }else{
                                //リッチテキスト出力
                                m_richText.Add(m_text[m_drawLine].Substring(m_drawCount,end-m_drawCount+1));
                                m_drawCount = end + 1;
                                continue;
                            }
                        }
                    }

                    //通常テキスト
                    m_drawCount++;

                    //ルビ
                    while(m_drawRuby<m_rubyData.Count)
                    {
                        // A ruby is written only once its whole base text is revealed.
                        if(m_rubyData[m_drawRuby].line!=m_drawLine){
                            break;
                        }
                        if(m_rubyData[m_drawRuby].end>m_drawCount){
                            break;
                        }
                        DrawRuby(m_drawRuby);
                        m_drawRuby++;
                    }

                    draw = true;
                    m_timer -= m_textTimer;
                }
            }
            //出力
            if(draw){
                // Closing tags are added for tags still open so the partly typed line renders as
                // valid rich text.
                string text = m_text[m_drawLine].Substring(0, m_drawCount);
                for(int ii=m_richText.Count-1;ii>=0;ii--){
                   text += GetRichEndString(m_richText[ii]);
                }
                m_mainText[m_writeLine].text = text;
            }
        }
	}
}
