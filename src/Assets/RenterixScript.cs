/*
 * Plays a binary adventure script that shows backgrounds, characters, dialogue, choices and fades
 * on Unity objects, and reads and writes flags. A caller registers callbacks with SetFunction and
 * SetSeFunc, queues assets with SetBgNode or SetCharaData, calls SetScript, polls IsScriptLoad,
 * and then calls StartScript. Each frame, Update first turns the loaded string table into name and
 * text lists. It then decodes the script bytes into command objects once and waits until every
 * queued background and character instance exists. After that it steps commands through
 * ScriptMove, animates character moves, and handles taps and choices.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

public class RenterixScript : MonoBehaviour
{
    /// <summary>
    /// Fade controller driven by BWOI commands. When it is null, no fade plays, but a BWOI command
    /// still ends the current ScriptMove pass.
    /// </summary>
    BOMatScript m_bwoiNode;

    /// <summary>
    /// Parent for character instances. After by-name loads, Update compares its child order with
    /// the order of m_charaData.
    /// </summary>
    public Transform m_charaNode;
    /// <summary>
    /// Parent for background instances.
    /// </summary>
    public Transform m_bgNode;

    public Text m_nameText;
    /// <summary>
    /// Dialogue window. In Update, the result of its OnClick decides whether a tap ends the text
    /// wait.
    /// </summary>
    public RenterixText m_windowText;

    /// <summary>
    /// Callbacks keyed by function id. SetFunction keeps the ids unique by replacing an existing
    /// entry.
    /// </summary>
    List<RenterixScriptFuncData> m_function = new List<RenterixScriptFuncData>();
    /// <summary>
    /// Characters in list order. LOAD_CHARA moves a re-requested id to the end, and Update applies
    /// that order to the children once loads finish.
    /// </summary>
    List<ScriptCharaData> m_charaData = new List<ScriptCharaData>();
    List<ScriptBgData> m_bgData = new List<ScriptBgData>();

    /// <summary>
    /// Index of the chosen answer, or -1 while a choice is shown and not yet answered.
    /// </summary>
    int m_selectButtonNo;
    public RenterixScriptSelectButton m_selectButton;

    /// <summary>
    /// True while shown text waits for a tap or a choice. ScriptMove is not called during that
    /// time.
    /// </summary>
    bool m_wait;
    /// <summary>
    /// One-shot tap request, set by TouchFunc or after a choice resolves. Update clears it once the
    /// tap is handled.
    /// </summary>
    bool m_textSkip;
    bool m_selectSe;
    /// <summary>
    /// True from a BWOI command until the fade node reports IsEnd. While it is true, ScriptMove is
    /// not called.
    /// </summary>
    bool m_bwoiFlag;

    /// <summary>
    /// Starts true so nothing runs until StartScript. Reaching the end of the script sets it again.
    /// </summary>
    bool m_stop = true;

    /// <summary>
    /// Set when a character is queued by file name, so that Update fixes the child order once after
    /// the instances arrive.
    /// </summary>
    bool m_charaLoad;

    /// <summary>
    /// Index of the next command in m_scriptData.
    /// </summary>
    int m_scriptNo;
    /// <summary>
    /// 1 while a choice is pending. Tap handling and TouchFunc do nothing until the choice is
    /// answered.
    /// </summary>
    int m_selectWait;

    /// <summary>
    /// Flag bits, 32 per int: flag n is bit n % 32 of element n / 32. The array is the caller's
    /// own, held by reference.
    /// </summary>
    int[] m_flag;

    /// <summary>
    /// Decoded commands. Null until the first script is decoded, which TouchFunc checks.
    /// </summary>
    List<ADV_DATA_CLASS> m_scriptData;
    /// <summary>
    /// String table being loaded. Update sets it to null after parsing it, and IsScriptLoad reads
    /// that null as the strings being ready.
    /// </summary>
    RenterixJsonString m_stringDataFile;
    List<StringIdData> m_nameString;
    List<StringIdData> m_textString;

    TextAsset m_conditionDataFile;
    TextAsset m_scriptDataFile;

    /// <summary>
    /// False until Update has decoded m_scriptDataFile. SetScript resets it so that a new script
    /// gets decoded.
    /// </summary>
    bool m_scriptInit = false;

    /// <summary>
    /// Evaluates one condition triple for CheckCondition. Zero means the condition failed.
    /// </summary>
    RenterixScriptFunc m_conditionFunction;
    object m_conditionFunctionData;

    /// <summary>
    /// Values placed in the int array given to the SE callback. The first element names which sound
    /// case applies.
    /// </summary>
    public const int TEXT_SKIP_SE = 0;
    public const int BUTTON_SELECT_SE = 1;

    /// <summary>
    /// Optional sound callback. Taps and choice clicks call it with an int array as its first
    /// argument.
    /// </summary>
    RenterixScriptFunc m_seFunc;

    /// <summary>
    /// Fade modes, matched against the flag word of a BWOI command. Both IN modes call the same In
    /// method.
    /// </summary>
    enum ADV_BWOI
    {
        ADV_BLACK_OUT = 0,
        ADV_BLACK_IN,
        ADV_WHITE_OUT,
        ADV_WHITE_IN
    }

    /// <summary>
    /// Command codes as stored in the script's 4-byte words. The numbering from 1 is part of the
    /// data format, so the values must keep their order.
    /// </summary>
    public enum ADV_DATA_KIND
    {
        ADV_DATA_KIND_BG = 1,
        ADV_DATA_KIND_CHARA,
        ADV_DATA_KIND_TEXT,
        ADV_DATA_KIND_JUMP,
        ADV_DATA_KIND_MOVE,
        ADV_DATA_KIND_BWOI,
        ADV_DATA_KIND_CHARA_MOVE,
        ADV_DATA_KIND_CHARA_OFF,
        ADV_DATA_KIND_CHARA_SET_FACE,
        ADV_DATA_KIND_SET_FLAG,
        ADV_DATA_KIND_CHECK_FLAG,
        ADV_DATA_KIND_LOAD_BG,
        ADV_DATA_KIND_LOAD_CHARA,
        ADV_DATA_KIND_LOAD_WAIT,
        ADV_DATA_KIND_FUNCTION,
        ADV_DATA_KIND_CHARA_MOVE_WAIT,
    }

    public enum ADV_CONDITON
    {
        ADV_CONDITION_EQ = 1,
        ADV_CONDITION_NOT_EQ,
        ADV_CONDITION_ABOVE,
        ADV_CONDITION_ABOVE_EQ,
        ADV_CONDITION_BELOW,
        ADV_CONDITION_BELOW_EQ
    }

    /// <summary>
    /// Special results of script functions. They are negative so they never collide with jump
    /// labels, since any result of zero or more is treated as a label.
    /// </summary>
    public enum RENTERIX_SCRIPT_FUNCTION_RETURN
    {
        ADV_FUNCTION_RETURN_STOP = -1,
        ADV_FUNCTION_RETURN_CONTINUE = -2
    }

    // ParentScene が登録する関数の番号 (19, 21-26 は GameMainScene が使う)
    public enum ADV_FUNC
    {
        /// <summary>
        /// These ids are the ones SetFunction registers and FUNCTION commands name in funcNo.
        /// </summary>
        ADV_FUNC_CHARA_ORDER = 1,
        ADV_FUNC_START_CHARA_ANIM = 2,
        ADV_FUNC_CHARA_ANIM = 3,
        ADV_FUNC_CHANGE_SCENE = 4,
        ADV_FUNC_START_BGM = 5,
        ADV_FUNC_STOP_BGM = 6,
        ADV_FUNC_START_SE = 7,
        ADV_FUNC_CHECK_LANGUAGE_JP = 8,
        ADV_FUNC_CHECK_GOOGLE = 9,
        ADV_FUNC_PLEASE_REVIEW = 10,
    }


    /// <summary>
    /// Base of every decoded command. ScriptMove uses kind to choose the subclass to cast to.
    /// </summary>
    class ADV_DATA_CLASS
    {
        public ADV_DATA_KIND kind;

        public ADV_DATA_CLASS(ADV_DATA_KIND _kind) { kind = _kind; }
    }

    /// <summary>
    /// A registered callback plus data of its own, which is passed back as the callback's second
    /// argument.
    /// </summary>
    class RenterixScriptFuncData
    {
        public int id;
        public RenterixScriptFunc func;
        public object setData;

        public RenterixScriptFuncData(int _id, RenterixScriptFunc _func, object _setData) { id = _id; func = _func; setData = _setData; }
    }

    /// <summary>
    /// Linear search of the parsed name list, returning an empty string for an unknown id. Update
    /// must have parsed the string table first.
    /// </summary>
    string GetNameString(int id)
    {
        for (int i = 0; i < m_nameString.Count; i++)
        {
            if (m_nameString[i].id == id)
            {
                return m_nameString[i].text;
            }
        }
        return "";
    }
    /// <summary>
    /// Same lookup as GetNameString, but over the text list.
    /// </summary>
    string GetTextString(int id)
    {
        for (int i = 0; i < m_textString.Count; i++)
        {
            if (m_textString[i].id == id)
            {
                return m_textString[i].text;
            }
        }
        return "";
    }

    class StringIdData
    {
        public int id;
        public string text;

        public StringIdData(int _id, string _text) { id = _id; text = _text; }
    }

    public void SetSeFunc(RenterixScriptFunc func)
    {
        m_seFunc = func;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Hands this script to the choice buttons.
        if (m_selectButton != null)
        {
            m_selectButton.SetScript(this);
        }
    }

    /// <summary>
    /// Releases the two text assets loaded through Addressables. Background and character instances
    /// are released by the Clear methods, not here.
    /// </summary>
    private void OnDestroy()
    {
        if (m_conditionDataFile != null)
        {
            Addressables.Release(m_conditionDataFile);
            m_conditionDataFile = null;
        }
        if (m_scriptDataFile != null)
        {
            Addressables.Release(m_scriptDataFile);
            m_scriptDataFile = null;
        }
    }

    /// <summary>
    /// Registers a callback for a FUNCTION command id, or replaces the callback and data of an
    /// existing id, so each id has exactly one entry.
    /// </summary>
    public void SetFunction(RenterixScriptFunc func, int id, object setData)
    {
        for (int i = 0; i < m_function.Count; i++)
        {
            if (m_function[i].id == id)
            {
                m_function[i].func = func;
                m_function[i].setData = setData;
                return;
            }
        }
        m_function.Add(new RenterixScriptFuncData(id, func, setData));
    }

    /// <summary>
    /// Tap entry point. It only requests a skip when a script is decoded, text is waiting and no
    /// choice is open. Update consumes the request.
    /// </summary>
    public void TouchFunc()
    {
        if (m_scriptData != null &&
            m_wait &&
            m_selectWait < 1)
        {
            m_textSkip = true;
        }
    }

    /// <summary>
    /// Starts an async load of the condition table and stores the evaluator. The table can be used
    /// only once ConditionIsLoad returns true.
    /// </summary>
    public void SetCondition(string fileName, RenterixScriptFunc func, object funcData)
    {
        Addressables.LoadAsset<TextAsset>(fileName).Completed += (op) => {
            m_conditionDataFile = op.Result;
        };
        m_conditionFunction = func;
        m_conditionFunctionData = funcData;
    }

    public bool ConditionIsLoad()
    {
        return (m_conditionDataFile != null);
    }
    /// <summary>
    /// Raw table bytes. Before the load completes the asset is still null, so this throws.
    /// </summary>
    public byte[] GetConditionData() {
        return m_conditionDataFile.bytes;
    }

    /// <summary>
    /// Scans records laid out in 4-byte words as [count][target, condition, number]×count[result].
    /// It returns the result of the first record whose conditions all pass, or -1. Example with
    /// count 2 starting at word 0: the triples sit at words 1-3 and 4-6, i advances to 7 for the
    /// result, and the loop's i++ moves on to word 8 for the next record.
    /// </summary>
    public int CheckCondition()
    {
        byte[] data = m_conditionDataFile.bytes;

        for (int i = 0; i < data.Length / 4; i++)
        {
            int par = RenterixMain.GetByteToInt(data, i * 4);
            bool check = true;

            for (int j = 0; j < par; j++)
            {
                int target = RenterixMain.GetByteToInt(data, (i + 1 + j * 3) * 4);
                int condition = RenterixMain.GetByteToInt(data, (i + 2 + j * 3) * 4);
                int number = RenterixMain.GetByteToInt(data, (i + 3 + j * 3) * 4);

                // A zero from the evaluator fails the record. The remaining triples are skipped,
                // but i still advances past them below.
                if (m_conditionFunction(new ConditonFuncData(target, condition, number), m_conditionFunctionData) == 0)
                {
                    check = false;
                    break;
                }
            }

            // Moves i onto the result word. This must happen whether or not the record passed, or
            // the next record would be read from the wrong word.
            i += par * 3 + 1;
            if (check)
            {
                return RenterixMain.GetByteToInt(data, i * 4);
            }
        }

        return -1;
    }

    /// <summary>
    /// Releases the previous script asset and starts loading a new script and string table. The
    /// script stays stopped until StartScript. Update decodes the script only after both loads have
    /// finished.
    /// </summary>
    public void SetScript(string scriptFileName, string textFileName, int[] flag = null)
    {
        if (m_scriptDataFile != null)
        {
            Addressables.Release(m_scriptDataFile);
            m_scriptDataFile = null;
        }

        m_stop = true;

        m_scriptInit = false;

        // Update polls this object and turns it into the name and text lists.
        m_stringDataFile = new RenterixJsonString(textFileName);

        m_scriptDataFile = null;
        // m_scriptDataFile stays null until this load completes, which keeps Update idle.
        Addressables.LoadAsset<TextAsset>(scriptFileName).Completed += (op) => {
            m_scriptDataFile = op.Result;
        };

        // The array is kept by reference, so SET_FLAG writes land in the caller's array.
        m_flag = flag;

        m_stop = true;

        m_nameText.text = "";
        m_windowText.SetText("");
    }

    /// <summary>
    /// Queues an async instance loaded by file name. Update waits until it arrives and then fixes
    /// the child order.
    /// </summary>
    public void SetCharaData(int id, string fileName)
    {
        m_charaLoad = true;
        m_charaData.Add(new ScriptCharaData(id, fileName, m_charaNode));
    }

    /// <summary>
    /// Adopts an existing object and hides it. It is marked as not loaded here, so ClearCharaNode
    /// only drops it and does not release it.
    /// </summary>
    public void SetCharaData(int id, GameObject charaData)
    {
        charaData.transform.SetParent(m_charaNode);
        ScriptCharaData data = new ScriptCharaData(id, charaData);
        m_charaData.Add(data);

        data.chara.SetVisible(false);
    }

    /// <summary>
    /// Moves an existing entry for id to the end of the list and reports whether it existed.
    /// LOAD_CHARA uses this instead of loading a second copy.
    /// </summary>
    bool CharaDataRepos(int id)
    {
        for (int i = 0; i < m_charaData.Count; i++)
        {
            if (m_charaData[i].id == id)
            {
                ScriptCharaData buff = m_charaData[i];

                m_charaData.Remove(buff);
                m_charaData.Add(buff);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first character with this id, or null. ScriptMove uses the result without a null
    /// check, so scripts must only name ids that are loaded.
    /// </summary>
    public RenterixScriptChara GetCharaData(int id)
    {
        for (int i = 0; i < m_charaData.Count; i++)
        {
            if (m_charaData[i].id == id)
            {
                return m_charaData[i].chara;
            }
        }

        return null;
    }

    /// <summary>
    /// A pos of -1 is the default handed to MovePos.
    /// </summary>
    public void ChangeCharaOrder(int id, int pos = -1)
    {
        GetCharaData(id).MovePos(pos);
    }

    public void AllClear()
    {
        ClearCharaNode();
        ClearBgNode();
    }

    /// <summary>
    /// Releases Addressables instances, falling back to Destroy if the release throws. Objects
    /// passed in as GameObjects are only removed from the list.
    /// </summary>
    public void ClearCharaNode()
    {
        for (int i = 0; i < m_charaData.Count; i++)
        {
            if (m_charaData[i].resLoadFlag)
            {
                try
                {
                    Addressables.ReleaseInstance(m_charaData[i].obj);
                }
                catch (Exception)
                {
                    Destroy(m_charaData[i].obj);
                }
            }
        }
        m_charaData.Clear();
    }

    /// <summary>
    /// Queues an async background load unless the id is already present, so repeated LOAD_BG
    /// commands load the asset only once.
    /// </summary>
    public void SetBgNode(int id, string fileName)
    {
        for (int i = 0; i < m_bgData.Count; i++)
        {
            if (m_bgData[i].id == id)
            {
                return;
            }
        }

        m_bgData.Add(new ScriptBgData(id, fileName, m_bgNode));
    }
    /// <summary>
    /// Adopts an existing background and hides it. Unlike the by-name overload, this one does not
    /// check for a duplicate id.
    /// </summary>
    public void SetBgNode(int id, GameObject bgData)
    {
        bgData.transform.SetParent(m_bgNode);
        ScriptBgData data = new ScriptBgData(id, bgData);
        m_bgData.Add(data);

        bgData.SetActive(false);
    }

    public void ClearBgNode()
    {
        for (int i = 0; i < m_bgData.Count; i++)
        {
            if (m_bgData[i].resLoadFlag)
            {
                try
                {
                    Addressables.ReleaseInstance(m_bgData[i].obj);
                }
                catch (Exception)
                {
                    Destroy(m_bgData[i].obj);
                }
            }
        }
        m_bgData.Clear();
    }

    public void SetFlagArray(int[] flag)
    {
        m_flag = flag;
    }
    public void SetBwoiNode(BOMatScript node)
    {
        m_bwoiNode = node;
    }

    /// <summary>
    /// Ready when the script asset is loaded, Update has parsed the string table, and every
    /// background instance exists. Character instances are not checked here, though Update still
    /// waits for them before running.
    /// </summary>
    public bool IsScriptLoad()
    {
        if (m_scriptDataFile != null &&
            m_stringDataFile == null)
        {
            for (int i = 0; i < m_bgData.Count; i++)
            {
                if (m_bgData[i].obj == null)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public void StartScript()
    {
        m_stop = false;
    }
    public bool IsStop()
    {
        return m_stop;
    }

    // Update is called once per frame
    void Update()
    {
        // Frame time used below to advance character moves.
        float dt = Time.deltaTime;

        if (m_stringDataFile != null)
        {
            // Everything below waits until the string table has finished loading.
            if (m_stringDataFile.IsInit() == false)
            {
                return;
            }
            
            string[] re = m_stringDataFile.GetIdArray();
            int count = re.Length;
            m_nameString = new List<StringIdData>();
            m_textString = new List<StringIdData>();

            for (int i = 0; i < count; i++)
            {
                int num;
                string data = re[i];

                // Keys starting with ST_NAME or ST_TEXT go into the two lists, and any other key
                // is ignored. The id is the integer in the last four characters, so a key ending
                // in 0012 yields id 12.
                if (data.IndexOf("ST_NAME") == 0)
                {
                    num = int.Parse(data.Substring(data.Length - 4));

                    m_nameString.Add(new StringIdData(num, m_stringDataFile.GetStringData(data)));
                }
                else  if (data.IndexOf("ST_TEXT") == 0)
                {
                    num = int.Parse(data.Substring(data.Length - 4));

                    m_textString.Add(new StringIdData(num, m_stringDataFile.GetStringData(data)));
                }
            }
            // Setting this to null marks the strings as parsed for IsScriptLoad and stops them
            // from being parsed again.
            m_stringDataFile = null;
        }

        if (m_scriptDataFile != null)
        {
            int i;
            // Decodes the script once. Each command is a kind word followed by its operand words.
            // Each case advances i past its operands, so the loop's i++ lands on the next kind
            // word.
            if (m_scriptInit == false)
            {
                byte[] data = m_scriptDataFile.bytes;
                m_scriptData = new List<ADV_DATA_CLASS>();

                m_charaPos = new List<RenterixScriptMoveCharaPos>();

                m_bwoiFlag = false;

                for (i = 0; i < data.Length / 4; i++)
                {
                    // Kinds without a case here, LOAD_WAIT among them, consume only their own word
                    // and add no command.
                    ADV_DATA_KIND type = (ADV_DATA_KIND)RenterixMain.GetByteToInt(data, i * 4);

                    switch (type)
                    {
                        case ADV_DATA_KIND.ADV_DATA_KIND_BG:
                            {
                                i++;
                                m_scriptData.Add(new RenterixScriptBg(RenterixMain.GetByteToInt(data, i * 4)));
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA:
                            {
                                RenterixScriptAdvChara script = new RenterixScriptAdvChara();

                                i++;
                                script.id = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.face = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.x = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                // The y value is stored negated, so a script y of 40 reaches SetY
                                // as -40.
                                script.y = -RenterixMain.GetByteToInt(data, i * 4);
                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE:
                            {
                                RenterixScriptCharaMove script = new RenterixScriptCharaMove();

                                i++;
                                script.id = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.time = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.x = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                // As with CHARA, the target y is stored negated.
                                script.y = -RenterixMain.GetByteToInt(data, i * 4);
                                m_scriptData.Add(script);
                            }
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE_WAIT:
                            {
                                RenterixScriptCharaMoveWait script = new RenterixScriptCharaMoveWait();
                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_OFF:
                            {
                                RenterixScriptCharaOff script = new RenterixScriptCharaOff();

                                i++;
                                script.id = RenterixMain.GetByteToInt(data, i * 4);
                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_SET_FACE:
                            {
                                RenterixScriptCharaSetFace script = new RenterixScriptCharaSetFace();

                                i++;
                                script.id = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.face = RenterixMain.GetByteToInt(data, i * 4);
                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_TEXT:
                            {
                                int qCount;

                                RenterixScriptText script = new RenterixScriptText();

                                i++;
                                script.name = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.text = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                // qCount choices follow as pairs of a text id and a jump label.
                                // With zero choices, q stays null.
                                qCount = RenterixMain.GetByteToInt(data, i * 4);
                                if (qCount > 0)
                                {
                                    script.q = new List<RenterixScriptTextQ>();
                                    for (int j = 0; j < qCount; j++)
                                    {
                                        RenterixScriptTextQ q = new RenterixScriptTextQ();

                                        i++;
                                        q.text = RenterixMain.GetByteToInt(data, i * 4);
                                        i++;
                                        q.jump = RenterixMain.GetByteToInt(data, i * 4);

                                        script.q.Add(q);
                                    }
                                }

                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_JUMP:
                            {
                                i++;
                                m_scriptData.Add(new RenterixScriptJump(RenterixMain.GetByteToInt(data, i * 4)));
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_MOVE:
                            {
                                i++;
                                m_scriptData.Add(new RenterixScriptMove(RenterixMain.GetByteToInt(data, i * 4)));
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_BWOI:
                            {
                                RenterixScriptBwoi script = new RenterixScriptBwoi();

                                i++;
                                script.flag = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.time = RenterixMain.GetByteToInt(data, i * 4);

                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_SET_FLAG:
                            {
                                RenterixScriptSetFlag script = new RenterixScriptSetFlag();

                                i++;
                                script.id = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.flag = RenterixMain.GetByteToInt(data, i * 4);

                                m_scriptData.Add(script);
                            }
                            break;
                        case ADV_DATA_KIND.ADV_DATA_KIND_CHECK_FLAG:
                            {
                                RenterixScriptCheckFlag script = new RenterixScriptCheckFlag();

                                i++;
                                script.id = RenterixMain.GetByteToInt(data, i * 4);
                                i++;
                                script.jump = RenterixMain.GetByteToInt(data, i * 4);

                                m_scriptData.Add(script);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_LOAD_BG:
                            {
                                int id;

                                i++;
                                id = RenterixMain.GetByteToInt(data, i * 4);

                                // Load requests add no command. They start instancing the asset
                                // named bg plus the id (bg3 for id 3) while the script is being
                                // decoded.
                                SetBgNode(id, "bg" + id);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_LOAD_CHARA:
                            {
                                int id;

                                i++;
                                id = RenterixMain.GetByteToInt(data, i * 4);

                                // A character that is already loaded is moved to the end of the
                                // list instead of loaded again. The continue simply resumes the
                                // decode loop.
                                if (CharaDataRepos(id))
                                {
                                    continue;
                                }

                                SetCharaData(id, "chara" + id);
                            }
                            break;

                        case ADV_DATA_KIND.ADV_DATA_KIND_FUNCTION:
                            {
                                RenterixScriptFunction script = new RenterixScriptFunction();

                                i++;
                                script.funcNo = RenterixMain.GetByteToInt(data, i * 4);
                                i++;

                                // An argument-count word, followed by that many argument words.
                                int argCount = RenterixMain.GetByteToInt(data, i * 4);
                                int[] argArray = new int[argCount];
                                for (int j = 0; j < argCount; j++)
                                {
                                    i++;
                                    argArray[j] = RenterixMain.GetByteToInt(data, i * 4);
                                }
                                script.argArray = argArray;

                                m_scriptData.Add(script);
                            }
                            break;
                    }
                }
                // Execution starts from the first decoded command.
                m_scriptNo = 0;
                m_scriptInit = true;
            }
        }
        else
        {
            // No script asset yet, so there is nothing to run.
            return;
        }

        // Returns every frame until all queued background and character instances exist.
        for (int i = 0; i < m_bgData.Count; i++)
        {
            if (m_bgData[i].obj == null)
            {
                return;
            }
        }
        for (int i = 0; i < m_charaData.Count; i++)
        {
            if (m_charaData[i].obj == null)
            {
                return;
            }
        }
        // After by-name loads, each child of m_charaNode that differs from the list entry at the
        // same index gets MovePos(i). The node must hold at least as many children as the list, or
        // GetChild throws.
        if (m_charaLoad)
        {
            for (int i = 0; i < m_charaData.Count; i++)
            {
                if (m_charaNode.GetChild(i).gameObject != m_charaData[i].obj)
                {
                    m_charaData[i].chara.MovePos(i);
                }
            }
            m_charaLoad = false;
        }

        if (m_stop)
        {
            return;
        }

        // Commands run only while no text is waiting and no fade is running.
        if (!m_wait && !m_bwoiFlag)
        {
            ScriptMove();
        }

        // A pending tap calls TextSkip on every character.
        if (m_textSkip)
        {
            for (int i = 0; i < m_charaData.Count; i++)
            {
                m_charaData[i].chara.TextSkip();
            }
        }

        // Each pending move interpolates linearly from its start position to its end position.
        // Times are in milliseconds, and a time of zero or less counts as one second. For sx 0, ex
        // 100 and 500 ms, 0.25 s elapsed gives per 0.5 and x 50.
        if (m_charaPos != null)
        {
            for (int i = 0; i < m_charaPos.Count; i++)
            {
                RenterixScriptMoveCharaPos pos = m_charaPos[i];

                pos.deltaTime += dt;

                float time = pos.time / 1000f;
                if (time <= 0.0f)
                {
                    time = 1.0f;
                }
                if (pos.deltaTime >= time)
                {
                    pos.deltaTime = time;
                }
                
                // A tap snaps every move to its end position.
                if (m_textSkip)
                {
                    pos.deltaTime = time;
                }


                RenterixScriptChara chara = GetCharaData(pos.id);
                float per = pos.deltaTime / time;
                chara.SetX(pos.sx * (1.0f - per) + pos.ex * per);
                chara.SetY(pos.sy * (1.0f - per) + pos.ey * per);

                // Finished moves are removed, and i is stepped back so the next entry is not
                // skipped.
                if (pos.deltaTime >= time)
                {
                    m_charaPos.RemoveAt(i);
                    i--;
                }
            }
        }

        // The fade pause ends when the fade node reports IsEnd, or at once when no node is set.
        if (m_bwoiFlag)
        {
            if (m_bwoiNode == null)
            {
                m_bwoiFlag = false;
            }
            else if (m_bwoiNode.IsEnd())
            {
                m_bwoiFlag = false;
            }
        }

        // Taps are handled only when no choice is open. If OnClick returns true, the text wait
        // ends and the SE callback gets {0, 0}. Otherwise the SE callback gets {TEXT_SKIP_SE,
        // BUTTON_SELECT_SE} and the text keeps waiting.
        if (m_selectWait <= 0)
        {
            if (m_textSkip)
            {
                if (m_windowText.OnClick())
                {
                    if (m_seFunc != null && !m_selectSe)
                    {
                        m_seFunc(new int[2], null);
                    }
                    m_wait = false;
                }
                else
                {
                    if (m_seFunc != null && !m_selectSe)
                    {
                        m_seFunc(new int[] { TEXT_SKIP_SE, BUTTON_SELECT_SE }, null);
                    }
                }
                m_selectSe = false;

                m_textSkip = false;
            }
        }

        // A pending choice resolves once OnSelectButtonClick has stored an index. Execution then
        // jumps to that choice's label and the wait ends. m_textSkip is also set, and ScriptMove
        // clears it again on the next frame if it reaches new text.
        if (m_selectWait >= 1)
        {
            if (m_selectWait == 1)
            {
                if (m_selectButtonNo >= 0)
                {
                    m_selectWait = 0;
                    SetJumpNo(m_q[m_selectButtonNo].jump);
                    m_wait = false;
                    m_textSkip = true;
                    m_selectSe = false;
                }
            }
        }
    }

    /// <summary>
    /// Plays the select SE with {BUTTON_SELECT_SE, index} and records the index. Update acts on it
    /// on its next pass while a choice is pending.
    /// </summary>
    public void OnSelectButtonClick(int no)
    {
        if (m_seFunc != null)
        {
            m_seFunc(new int[] { BUTTON_SELECT_SE, no }, null);
        }

        m_selectButtonNo = no;
    }

    /// <summary>
    /// Executes commands from m_scriptNo until one that must wait (text with a positive text id, or
    /// a fade) or until the end. Jumping commands set m_scriptNo to a JUMP label's index, and the
    /// increment at the bottom of the loop then resumes right after that label.
    /// </summary>
    public void ScriptMove()
    {
        bool limitWait = false;

        // At the end of the script, execution stops and all backgrounds and characters are
        // cleared.
        if (m_scriptNo >= m_scriptData.Count)
        {
            m_stop = true;
            AllClear();
        }

        while (m_scriptNo < m_scriptData.Count && !limitWait)
        {
            int no = m_scriptNo;
            switch (m_scriptData[no].kind)
            {
                case ADV_DATA_KIND.ADV_DATA_KIND_BG:
                    // Only the background whose id matches stays active; all others are
                    // deactivated.
                    for (int j = 0; j < m_bgData.Count; j++)
                    {
                        if (m_bgData[j].id == ((RenterixScriptBg)m_scriptData[no]).id)
                        {
                            m_bgData[j].obj.SetActive(true);
                        }
                        else
                        {
                            m_bgData[j].obj.SetActive(false);
                        }
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA:
                    {
                        RenterixScriptAdvChara script = (RenterixScriptAdvChara)m_scriptData[no];
                        RenterixScriptChara chara = GetCharaData(script.id);

                        chara.SetX(script.x);
                        chara.SetY(script.y);
                        chara.SetFace(script.face);

                        chara.SetVisible(true);
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE:
                    {
                        RenterixScriptCharaMove script = (RenterixScriptCharaMove)m_scriptData[no];
                        RenterixScriptChara chara = GetCharaData(script.id);

                        // The move starts from the character's current position, truncated to int.
                        m_charaPos.Add(new RenterixScriptMoveCharaPos(script.id, script.time, (int)chara.GetX(), (int)chara.GetY(), script.x, script.y));
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE_WAIT:
                    // Returning here skips the increment, so m_scriptNo stays on this command and
                    // the next call checks again until all moves finish.
                    if (m_charaPos.Count > 0)
                    {
                        return;
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_OFF:
                    GetCharaData(((RenterixScriptCharaOff)m_scriptData[no]).id).SetVisible(false);
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_CHARA_SET_FACE:
                    {
                        RenterixScriptCharaSetFace script = (RenterixScriptCharaSetFace)m_scriptData[no];

                        GetCharaData(script.id).SetFace(script.face);
                    }
                    break;
                case ADV_DATA_KIND.ADV_DATA_KIND_TEXT:
                    {
                        RenterixScriptText script = (RenterixScriptText)m_scriptData[no];

                        // Ids of zero or less blank the name or the text instead of looking them
                        // up.
                        if (script.name <= 0)
                        {
                            m_nameText.text = "";
                        }
                        else
                        {
                            m_nameText.text = GetNameString(script.name);
                        }
                        if (script.text <= 0)
                        {
                            m_windowText.SetText("");
                        }
                        else
                        {
                            m_windowText.SetText(GetTextString(script.text));
                        }

                        // A choice list opens the buttons with the choices' texts and sets
                        // m_selectWait. Only a positive text id halts this loop, so with text 0
                        // later commands keep running while the choice is open.
                        m_q = script.q;
                        if (m_q != null && m_q.Count > 0)
                        {
                            m_selectButtonNo = -1;
                            m_selectWait = 1;

                            string[] qArray = new string[m_q.Count];
                            for (int j = 0; j < m_q.Count; j++)
                            {
                                qArray[j] = GetTextString(m_q[j].text);
                            }

                            m_selectButton.StartButton(qArray);
                            m_windowText.OnClick();
                        }
                        // Halts execution until a tap or a choice clears m_wait.
                        if (script.text > 0)
                        {
                            m_wait = true;
                            m_textSkip = false;
                            limitWait = true;
                        }
                    }
                    break;

                case ADV_DATA_KIND.ADV_DATA_KIND_MOVE:
                    // Jumps to the JUMP label with this id. If no such label exists, execution
                    // simply continues.
                    SetJumpNo(((RenterixScriptMove)m_scriptData[no]).id);
                    break;

                case ADV_DATA_KIND.ADV_DATA_KIND_BWOI:
                    {
                        RenterixScriptBwoi script = (RenterixScriptBwoi)m_scriptData[no];
                        // Script times are in milliseconds, and flag values 0-3 map onto ADV_BWOI.
                        // The pause starts even when there is no fade node.
                        float time = script.time / 1000f;

                        if (m_bwoiNode != null)
                        {
                            switch ((ADV_BWOI)script.flag)
                            {
                                case ADV_BWOI.ADV_BLACK_OUT:
                                    m_bwoiNode.BlackOut(time);
                                    break;

                                case ADV_BWOI.ADV_BLACK_IN:
                                    m_bwoiNode.In(time);
                                    break;

                                case ADV_BWOI.ADV_WHITE_OUT:
                                    m_bwoiNode.WhiteOut(time);
                                    break;

                                case ADV_BWOI.ADV_WHITE_IN:
                                    m_bwoiNode.In(time);
                                    break;
                            }
                        }
                        m_bwoiFlag = true;
                        limitWait = true;
                    }
                    break;

                case ADV_DATA_KIND.ADV_DATA_KIND_SET_FLAG:
                    if (m_flag == null)
                    {
                        Debug.Log("エラー FLAG USED");
                    }
                    else
                    {
                        RenterixScriptSetFlag script = (RenterixScriptSetFlag)m_scriptData[no];
                        // Example: id 37 gives element 1 and mask 1 << 5, which is 32. A nonzero
                        // flag sets the bit, and zero clears it.
                        int flagNoRe = script.id / 32;
                        int flagNo = (1 << (script.id % 32));

                        if (script.flag != 0)
                        {
                            m_flag[flagNoRe] |= flagNo;
                        }
                        else
                        {
                            m_flag[flagNoRe] &= ~flagNo;
                        }
                    }
                    break;

                case ADV_DATA_KIND.ADV_DATA_KIND_CHECK_FLAG:
                    if (m_flag == null)
                    {
                        Debug.Log("エラー FLAG USED");
                    }
                    else
                    {
                        RenterixScriptCheckFlag script = (RenterixScriptCheckFlag)m_scriptData[no];
                        int flagNoRe = script.id / 32;
                        int flagNo = (1 << (script.id % 32));

                        // Jumps only when the bit is set; otherwise the next command follows.
                        if ((m_flag[flagNoRe] & flagNo) != 0)
                        {
                            SetJumpNo(script.jump);
                        }
                    }
                    break;

                case ADV_DATA_KIND.ADV_DATA_KIND_FUNCTION:
                    {
                        RenterixScriptFunction script = (RenterixScriptFunction)m_scriptData[no];
                        // Calls the handler registered for funcNo, passing the argument array
                        // first and the handler's own data second. A result of zero or more is a
                        // jump label. A result of -1 returns without advancing, so the same
                        // command runs again on the next ScriptMove call. A result of -2 ends the
                        // search and moves on to the next command. An id with no handler is
                        // skipped.
                        for (int i = 0; i < m_function.Count; i++)
                        {
                            if (m_function[i].id == script.funcNo)
                            {
                                int func = m_function[i].func(script.argArray, m_function[i].setData);

                                if (func >= 0)
                                {
                                    SetJumpNo(func);
                                }
                                else
                                {
                                    if (func == (int)RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP)
                                    {
                                        return;
                                    }
                                    else if (func == (int)RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE)
                                    {
                                        // This break leaves the for loop, not the switch.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            m_scriptNo++;
        }
    }

    /// <summary>
    /// Sets m_scriptNo to the first JUMP command carrying this label id. The JUMP command itself
    /// does nothing when reached. If no label matches, m_scriptNo is left unchanged.
    /// </summary>
    public void SetJumpNo(int id)
    {
        for (int i = 0; i < m_scriptData.Count; i++)
        {
            if (m_scriptData[i].kind == ADV_DATA_KIND.ADV_DATA_KIND_JUMP)
            {
                if (((RenterixScriptJump)m_scriptData[i]).id == id)
                {
                    m_scriptNo = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Background command; id selects which background entry becomes active.
    /// </summary>
    class RenterixScriptBg : ADV_DATA_CLASS
    {
        public int id;

        public RenterixScriptBg(int _id) : base(ADV_DATA_KIND.ADV_DATA_KIND_BG) { id = _id; }
    }
    /// <summary>
    /// Shows a character at a position and face. The decoder has already negated y.
    /// </summary>
    class RenterixScriptAdvChara : ADV_DATA_CLASS
    {
        public int id;
        public int face;
        public int x;
        public int y;

        public RenterixScriptAdvChara(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA) { id = _id;  }
    }
    /// <summary>
    /// Move target, with the duration in milliseconds. The decoder has already negated y.
    /// </summary>
    class RenterixScriptCharaMove : ADV_DATA_CLASS
    {
        public int id;
        public int time;
        public int x;
        public int y;

        public RenterixScriptCharaMove(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE) { id = _id; }
    }

    /// <summary>
    /// Holds execution while any character move is still running.
    /// </summary>
    class RenterixScriptCharaMoveWait : ADV_DATA_CLASS
    {
        public RenterixScriptCharaMoveWait() : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_MOVE_WAIT) { }
    }
    class RenterixScriptCharaOff : ADV_DATA_CLASS
    {
        public int id;

        public RenterixScriptCharaOff(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_OFF) { id = _id; }
    }

    class RenterixScriptCharaSetFace : ADV_DATA_CLASS
    {
        public int id;
        public int face;

        public RenterixScriptCharaSetFace(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHARA_SET_FACE) { id = _id; }
    }

    /// <summary>
    /// One choice: a text id and the jump label taken when it is picked.
    /// </summary>
    class RenterixScriptTextQ
    {
        public int text;
        public int jump;
        public RenterixScriptTextQ()
        {

        }
    }

    /// <summary>
    /// name and text are string ids. q is null when the command has no choices.
    /// </summary>
    class RenterixScriptText : ADV_DATA_CLASS
    {
        public int name;
        public int text;

        public List<RenterixScriptTextQ> q;

        public RenterixScriptText(): base(ADV_DATA_KIND.ADV_DATA_KIND_TEXT)
        {
        }
    }

    /// <summary>
    /// Jump target; id is the label number that SetJumpNo searches for.
    /// </summary>
    class RenterixScriptJump : ADV_DATA_CLASS
    {
        public int id;

        public RenterixScriptJump(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_JUMP) { id = _id; }
    }

    /// <summary>
    /// Unconditional jump to label id.
    /// </summary>
    class RenterixScriptMove : ADV_DATA_CLASS
    {
        public int id;

        public RenterixScriptMove(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_MOVE) { id = _id; }
    }

    /// <summary>
    /// flag picks an ADV_BWOI mode, and time is in milliseconds.
    /// </summary>
    class RenterixScriptBwoi : ADV_DATA_CLASS
    {
        public int flag;
        public int time;

        public RenterixScriptBwoi() : base(ADV_DATA_KIND.ADV_DATA_KIND_BWOI) { }
    }

    /// <summary>
    /// Sets bit id when flag is nonzero and clears it when flag is zero.
    /// </summary>
    class RenterixScriptSetFlag : ADV_DATA_CLASS
    {
        public int id;
        public int flag;

        public RenterixScriptSetFlag(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_SET_FLAG) { id = _id; }
    }

    /// <summary>
    /// Jumps to label jump when bit id is set.
    /// </summary>
    class RenterixScriptCheckFlag : ADV_DATA_CLASS
    {
        public int id;
        public int jump;

        public RenterixScriptCheckFlag(int _id = 0) : base(ADV_DATA_KIND.ADV_DATA_KIND_CHECK_FLAG) { id = _id; }
    }
    /// <summary>
    /// Handler id plus the argument words passed to the handler.
    /// </summary>
    class RenterixScriptFunction : ADV_DATA_CLASS
    {
        public int funcNo;
        public int[] argArray;

        public RenterixScriptFunction() : base(ADV_DATA_KIND.ADV_DATA_KIND_FUNCTION)
        {
        }
    }

    /// <summary>
    /// CheckCondition fills f, c and n with the target, condition and number words of one triple.
    /// </summary>
    public class ConditonFuncData
    {
        public int f;
        public int c;
        public int n;

        public ConditonFuncData(int _f, int _c, int _n) { f = _f; c = _c; n = _n; }
    }

    /// <summary>
    /// obj stays null until the async instance completes. Update and IsScriptLoad treat a null obj
    /// as still loading.
    /// </summary>
    public class ScriptCharaData
    {
        public int id;
        public GameObject obj;
        public RenterixScriptChara chara;
        public bool resLoadFlag;

        Transform parent;

        public  ScriptCharaData(int _id, string fileName, Transform _parent)
    {
            id = _id;
            obj = null;
            parent = _parent;
            // Marks the instance as loaded here, so ClearCharaNode releases it.
            resLoadFlag = true;

            Addressables.Instantiate(fileName).Completed += (op) => {
                GameObject o = op.Result;

                o.transform.SetParent(parent);

                chara = o.GetComponent<RenterixScriptChara>();
                // New instances start hidden until a CHARA command shows them.
                chara.SetVisible(false);

                // obj is assigned after chara, so once obj is non-null, chara is already set.
                obj = o;
            };
        }

        /// <summary>
        /// Adopts an existing object. resLoadFlag false keeps ClearCharaNode from releasing it.
        /// </summary>
        public ScriptCharaData(int _id, GameObject _chara)
        {
            id = _id;
            obj = _chara;
            chara = obj.GetComponent<RenterixScriptChara>();
            resLoadFlag = false;
        }
    }

    /// <summary>
    /// Same loading pattern as ScriptCharaData: obj is null until the instance arrives, and
    /// resLoadFlag marks Addressables ownership.
    /// </summary>
    public class ScriptBgData
    {
        public int id;
        public GameObject obj;
        public bool resLoadFlag;
        Transform parent;

        public ScriptBgData(int _id, string fileName, Transform _parent)
        {
            id = _id;
            parent = _parent;
            obj = null;
            resLoadFlag = true;
            Addressables.Instantiate(fileName).Completed += (op) => {
                GameObject o = op.Result;

                o.transform.SetParent(parent);

                // Backgrounds stay inactive until a BG command selects them.
                o.SetActive(false);

                obj = o;
            };
        }
        public ScriptBgData(int _id, GameObject _bg)
        {
            id = _id;
            obj = _bg;
            resLoadFlag = false;
        }
    }

    /// <summary>
    /// The first argument carries the call's data: the argument array, the SE array, or a
    /// ConditonFuncData. The second carries the data registered with the callback. What the return
    /// value means depends on the caller.
    /// </summary>
    public delegate int RenterixScriptFunc(object setData, object scliptData);

    /// <summary>
    /// Pending character moves, advanced each frame in Update. The list is recreated whenever a
    /// script is decoded.
    /// </summary>
    List<RenterixScriptMoveCharaPos> m_charaPos;
    /// <summary>
    /// One running move: start and end positions, duration in milliseconds, and seconds elapsed so
    /// far.
    /// </summary>
    class RenterixScriptMoveCharaPos
    {
        public int id;
        public int time;
        public int sx;
        public int sy;
        public int ex;
        public int ey;
        public float deltaTime;

        public RenterixScriptMoveCharaPos(int _id, int t, int _sx, int _sy, int _ex, int _ey) { id = _id; time = t; deltaTime = 0.0f; sx = _sx; sy = _sy; ex = _ex; ey = _ey; }
    }


    /// <summary>
    /// Choices of the most recent text command. When a choice resolves, m_selectButtonNo indexes
    /// into this list.
    /// </summary>
    List<RenterixScriptTextQ> m_q;

}
