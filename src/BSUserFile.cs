/*
 * Keeps one player profile in a static field and moves it between memory and a PlayerPrefs string.
 * On Awake, ReadFile decrypts the stored text with DES, cuts out the UserInfo XML element and
 * deserializes it; if that yields nothing, a fresh profile is created, reset and saved. Static
 * accessors read and change settings, skill arrays, level scores, best records and achievement
 * counters on that shared object, and many of them do nothing when no profile is loaded. Saving
 * runs the reverse path (XML, DES, Base64, PlayerPrefs) on explicit calls, after a delay through a
 * coroutine, when the last entered level is recorded, and in OnDestroy. The nested classes are the
 * serialized data model.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;

public class BSUserFile : MonoBehaviour
{
  /// <summary>
  /// Read only by ReadFile_FILE and SaveFile_FILE; the load and save path used by Awake and the
  /// static methods goes through PlayerPrefs instead.
  /// </summary>
  public TextAsset                 ProFile;
  /// <summary>
  /// Written into the profile as its Name whenever ResetUserInfo wipes it.
  /// </summary>
  public string                    OurProfileName;
  /// <summary>
  /// Shared by every caller in the process; changes live only in memory until SaveFile writes them
  /// to PlayerPrefs.
  /// </summary>
  public static UserInfo           User;

  private string                   mMyPath = null;
  private string                   mFileName = "egdata.data";


  /// <summary>
  /// Marker pair used to cut the serialized UserInfo element out of the decrypted text; SectEnd
  /// leaves off the leading '&lt;' so it matches the tail of the closing tag.
  /// </summary>
  private static string            SectBegin = "<UserInfo";
  private static string            SectEnd = "/UserInfo>";
  /// <summary>
  /// Used as the DES initialization vector for both encryption and decryption; DES needs an IV of
  /// exactly 8 bytes, so this text must encode to 8 bytes in UTF-8.
  /// </summary>
  private static byte[]            Keys = Encoding.UTF8.GetBytes("YOUR_IV_");

  /// <summary>
  /// Awake runs before any Start, so the static profile is already loaded or created when other
  /// scripts start.
  /// </summary>
  void Awake()
  {
    BuildUserInfo();
  }

  /// <summary>
  /// Searches the scene on every access, and twice when a component is found; returns null when no
  /// BSUserFile exists, so the static wrappers that go through it need one in the scene.
  /// </summary>
  public static BSUserFile Instance
  {
    get { if (FindObjectOfType(typeof(BSUserFile)) != null) return (BSUserFile)FindObjectOfType(typeof(BSUserFile)); return null; }
  }

  /// <summary>
  /// Wipes the profile to defaults, then OpenLevel(1, 1) sets CurNewNode to (1 - 1) * 16 + 1 = 1
  /// and lifts node 1's score from -1 to 0, and the result is saved at once.
  /// </summary>
  public void ResetUserInfo()
  {
    if (User != null)
    {
      User.ClearAllInfo(OurProfileName);
      OpenLevel(1, 1);
      SaveFile();
    }
  }

  public void BuildUserInfo()
  {
    // ReadFile returns null for a missing key, a failed decrypt, markers not found or an XML
    // error, and each of these falls into the fresh-profile branch below.
    User = ReadFile();

    if (User == null)
    {
      User = new UserInfo();
      // A freshly constructed UserInfo has an empty name and date, so the reset fills them in and
      // saves, and the next launch can then read a valid profile.
      ResetUserInfo();
    }
  }

  /// <summary>
  /// The volume is stored exactly as given, with no clamping; the profile default is 1.0.
  /// </summary>
  private void SetMusicSetting(float _volumn)
  {
    if (User != null)
    {
      User.MaxMusic = _volumn;
    }
  }

  private void SetSoundSetting(float _volumn)
  {
    if (User != null)
    {
      User.MaxSound = _volumn;
    }
  }

  /// <summary>
  /// Returns 0 when no profile is loaded, the same fallback every getter here uses.
  /// </summary>
  public static float GetUserSoundSet()
  {
    if (User != null)
    {
      return User.MaxSound;
    }

    return 0;
  }

  public static float GetUserMusicSet()
  {
    if(User != null)
    {
      return User.MaxMusic;
    }

    return 0;
  }

  /// <summary>
  /// Goes through Instance even though the setter touches only the static User, so a BSUserFile
  /// must exist in the scene.
  /// </summary>
  public static void UserMusicSet(float _volumn)
  {
    if (User != null)
    {
      Instance.SetMusicSetting(_volumn);
    }
  }

  public static void UserSoundSet(float _volumn)
  {
    if (User != null)
    {
      Instance.SetSoundSetting(_volumn);
    }
  }

  private void SetUseSkillPoint(int _skill, float _point)
  {
    if (User != null)
    {
      // Out-of-range indices are ignored; a new profile has 10 skill slots, so 0 to 9 are valid.
      if (_skill < 0 || _skill >= User.SkillPoints.Length) return;

      User.SkillPoints[_skill] = _point;
    }
  }

  /// <summary>
  /// Keeps the highest level seen and returns whatever is stored afterwards: with 2 stored, passing
  /// 3 stores and returns 3, while passing 1 leaves 2 and returns 2.
  /// </summary>
  private float SetUseSkillLevel(int _skill, float _lvl)
  {
    if (User != null)
    {
      if (_skill < 0 || _skill >= User.SkillLevels.Length) return 0;
      if (_lvl > User.SkillLevels[_skill])
      {
        User.SkillLevels[_skill] = _lvl;
        return _lvl;
      }
      else return User.SkillLevels[_skill];
    }

    return 0;
  }

  private float GetUserSkillPoint(int _skill)
  {
    if (User != null)
    {
      if (_skill < 0 || _skill >= User.SkillPoints.Length) return 0;

      return User.SkillPoints[_skill];
    }

    return 0;
  }

  public static void SaveUserSkillExp(int _skill, float _lvl)
  {
    if (User != null)
    {
      Instance.SetUseSkillPoint(_skill, _lvl);
    }
  }

  public static float GetUserSkillExp(int _skill)
  {
    if (User != null)
    {
      return Instance.GetUserSkillPoint(_skill);
    }

    return 0;
  }

  /// <summary>
  /// The int level is widened to float for storage, and the stored value is truncated back to int
  /// on return.
  /// </summary>
  public static int SetSkillLevelOpened(int skill, int level)
  {
    if(User != null)
    {
      return (int)Instance.SetUseSkillLevel(skill, level);
    }
    return 0;
  }

  public static void InitUserInfo()
  {
    if (User != null)
    {
      Instance.ResetUserInfo();
    }
  }

  public static void SaveUserInfo()
  {
    if (User != null)
    {
      SaveFile();
    }
  }

  /// <summary>
  /// Splits a flat index into 16 nodes per level, both 1-based: index 35 gives level 35 / 16 + 1 =
  /// 3 and node 35 % 16 + 1 = 4, and index 0 gives level 1, node 1.
  /// </summary>
  public static float GetLevelInfo(int LevelIndex)
  {
    return BSUserFile.GetLevelInfo(LevelIndex / 16 + 1, (LevelIndex % 16) + 1);
  }

  /// <summary>
  /// Returns -1 without a profile or for a level above 5; a node below 1 reads the level's own
  /// score, and a score of -1 is the cleared default while OpenLevel raises it to 0.
  /// </summary>
  public static float GetLevelInfo(int _lvl, int _node)
  {
    if (User == null) return -1;
    if (_lvl > 5 || _lvl < 0) return -1;

    if (_node < 1) return User.Levels[_lvl - 1].Score;
    return User.Levels[_lvl - 1].LevelNodes[_node].Score;
  }

  /// <summary>
  /// Reports 0 stars for the level itself (node below 1); node scores and stars are kept in
  /// LevelNodes slots 1 to 16.
  /// </summary>
  public static int GetLevelStar(int _lvl, int _node)
  {
    if (_lvl > 5 || _lvl < 0) return -1;

    if (_node < 1) return 0;
    return User.Levels[_lvl - 1].LevelNodes[_node].Stars;
  }

  /// <summary>
  /// Stores the flat node index and saves immediately, so the value survives a crash right after
  /// entering.
  /// </summary>
  public static void SaveLastLevelEnter(int LevelIndex)
  {
    if (User != null)
    {
      User.CurLevelNode = LevelIndex; 
      SaveFile();
    }
  }

  /// <summary>
  /// A level-wide score (node below 1) is overwritten, while a node keeps its best score and its
  /// best star count separately; nothing is saved here, so callers must save afterwards.
  /// </summary>
  public static void LevelScore(int _lvl, int _node, float Score, int star)
  {
    if (_lvl > 5 || _lvl < 0) return;

    if (_node < 1)
    {
      User.Levels[_lvl - 1].Score = Score;
    }
    else
    {
     if(User.Levels[_lvl - 1].LevelNodes[_node].Score < Score) 
       User.Levels[_lvl - 1].LevelNodes[_node].Score = Score;
     if (User.Levels[_lvl - 1].LevelNodes[_node].Stars < star)
       User.Levels[_lvl - 1].LevelNodes[_node].Stars = star;
    }
  }

  /// <summary>
  /// Score and rank are compared independently and each keeps its maximum, so a new best score with
  /// a lower rank updates only the score; not saved here.
  /// </summary>
  public static void SetUserRankScore(float score, int rank)
  {
    if(User != null)
    {
      if (User.HighScore < score)
      {
        User.HighScore = score;
      }

      if(User.HighRank < rank)
      {
        User.HighRank = rank;
      }
    }
  }

  public static void SetUserComboRe(int combo)
  {
    if(User != null && User.HighCombo < combo)
    {
      User.HighCombo = combo;
    }
  }

  public static float GetUserScoreHigh()
  {
    if(User != null)
    {
      return User.HighScore;
    }

    return 0;
  }

  public static float GetUserRankHigh()
  {
    if (User != null)
    {
      return User.HighRank;
    }

    return 0;
  }

  public static float GetUserComboHigh()
  {
    if (User != null)
    {
      return User.HighCombo;
    }

    return 0;
  }

  /// <summary>
  /// Records the newest opened node as a flat index, for example level 2, node 3 giving (2 - 1) *
  /// 16 + 3 = 19, and raises a -1 score to 0 so that existing scores are kept.
  /// </summary>
  public static void OpenLevel(int _lvl, int _node)
  {
    if (_lvl > 5 || _lvl < 0) return;

    User.CurNewNode = (_lvl - 1) * 16 + _node;

    if (_node < 1)
    {
      if (User.Levels[_lvl - 1].Score < 0)
      {
        User.Levels[_lvl - 1].Score = 0;
      }
    }
    else
    {
      if (User.Levels[_lvl - 1].LevelNodes[_node].Score < 0)
      {
        User.Levels[_lvl - 1].LevelNodes[_node].Score = 0;
      }
    }
  }

  // Achieve Infomation
  public static void SaveAchieve(string AchID, int Value)
  {
    // Finds the slot for this ID or claims the first free one; the stored count is replaced rather
    // than kept at its maximum.
    if (User == null) return;

    UserAchieveNode Node = User.GetAchieveNodeForceOne(AchID);
    Node.PersentCount = Value;
  }

  /// <summary>
  /// Saves before sending the app-end event, so the profile is written even when the component is
  /// torn down at shutdown.
  /// </summary>
  private void OnDestroy()
  {
    SaveUserInfo();
    BSAchieve.SendAchieveEvent(BSAchieveType.etAppEnd, 0, 0);
  }//OnDestroy

  void QuerySave(float delay)
  {
    // StopAllCoroutines cancels a pending delayed save, along with any other coroutine on this
    // component, so repeated requests within the delay collapse into one save timed from the last
    // request.
    this.StopAllCoroutines();
    StartCoroutine(SaveFileDelay_Sync(delay));
  }

  IEnumerator SaveFileDelay_Sync(float delay)
  {
    yield return new WaitForSeconds(delay);
    SaveUserInfo();
  }

  public static void SaveFileForDelay(float delay)
  {
    // Silently skips the save when no BSUserFile is in the scene, since the coroutine needs a live
    // component to run on.
    if (Instance == null) return;

    Instance.QuerySave(delay);
  }

  private static UserInfo ReadFile()
  {
    UserInfo Info = null;

    try
    {
      string CurrenText = string.Empty;

      // PlayerPrefs.GetString returns an empty string for a missing key; decrypting that fails and
      // DecryptDES returns it unchanged, so the marker search then finds nothing.
      string deTextString = PlayerPrefs.GetString("EG_PD");
      deTextString = DecryptDES(deTextString, "YOUR_KEY");

      int SectionBegin = -1;
      int SectionEnd = -1;

      SectionBegin = deTextString.IndexOf(SectBegin);
      // The cut runs from the opening marker through the end of the closing tag, which drops the
      // XML declaration and any leading byte-order mark before the element.
      SectionEnd = deTextString.IndexOf(SectEnd) + SectEnd.Length;

      if (SectionBegin < 0 || SectionEnd < 0 || SectionEnd <= SectionBegin) return null;
      CurrenText = deTextString.Substring(SectionBegin, SectionEnd - SectionBegin);
      if (CurrenText.Length < 0) return null;

      Info = (UserInfo)DeSerializeObject(CurrenText);
    }
    catch
    {

    }
    
    // The empty catch turns every exception in reading, decrypting or deserializing into a null
    // result.
    return Info;
  }

  /// <summary>
  /// Same decrypt-and-cut parse as ReadFile but reads the ProFile text asset and has no exception
  /// handling.
  /// </summary>
  private UserInfo ReadFile_FILE()
  {
    UserInfo Info = null;

    if (ProFile == null)
    {
      return Info;
    }

    string SeriaString = ProFile.text;

    string CurrenText = string.Empty;

    SeriaString = DecryptDES(SeriaString, "YOUR_KEY");

    int SectionBegin = -1;
    int SectionEnd = -1;

    SectionBegin = SeriaString.IndexOf(SectBegin);
    SectionEnd = SeriaString.IndexOf(SectEnd) + SectEnd.Length;

    if (SectionBegin < 0 || SectionEnd < 0 || SectionEnd <= SectionBegin) return null;
    CurrenText = SeriaString.Substring(SectionBegin, SectionEnd - SectionBegin);
    if (CurrenText.Length < 0) return null;

    Info = (UserInfo)DeSerializeObject(CurrenText);

    return Info;
  }

  private static bool SaveFile()
  {
    try
    {
      // SerializeObject always serializes as UserInfo, so the root element is UserInfo, which is
      // what ReadFile's markers look for.
      string SeriaString = SerializeObject(User);

      SeriaString = EncryptDES(SeriaString, "YOUR_KEY");

      // DeleteAll erases every PlayerPrefs key, including the task counts BTaskCenter keeps there,
      // so only EG_PD remains after a save.
      PlayerPrefs.DeleteAll();
      PlayerPrefs.SetString("EG_PD", SeriaString);
      // PlayerPrefs.Save writes to storage right away instead of waiting for Unity to do it at
      // quit.
      PlayerPrefs.Save();

      return true;
    }
    catch
    {
      // Any failure is logged and reported as false, and the PlayerPrefs keys may already have
      // been deleted by then.
      Debug.Log("Save User ProFile Err");
      return false;
    }
  }

  private bool SaveFile_FILE()
  {
    if (ProFile == null)
    {
      return false;
    }

    string SeriaString = SerializeObject(User);
    SeriaString = EncryptDES(SeriaString, "YOUR_KEY");

    return true;
  }

  /// <summary>
  /// The serializer is built for UserInfo whatever the declared type of the argument, and the UTF-8
  /// bytes written to the memory stream are decoded back into a string.
  /// </summary>
  private static string SerializeObject(object _object)
  {
    string XmlString = string.Empty;
    MemoryStream Memory = new MemoryStream();

  // Create an XmlSerializer instance.
     XmlSerializer Serializer = new XmlSerializer(typeof(UserInfo));

    // Create an XmlTextWriter using a MemoryStream.
    XmlTextWriter xmlTextWriter = new XmlTextWriter(Memory, Encoding.UTF8);
   
    // Serialize using the XmlTextWriter.
    Serializer.Serialize(xmlTextWriter, _object);
   
    // Get a new MemoryStream from the writer.
    Memory = (MemoryStream)xmlTextWriter.BaseStream;
    // Store XML
    XmlString = UFT8ByteArrayToString(Memory.ToArray());
    return XmlString;
  }

  /// <summary>
  /// DTD processing is prohibited and no resolver is set, so the XML cannot pull in external
  /// entities; the caller casts the result to UserInfo.
  /// </summary>
  private static System.Object DeSerializeObject(string _SeriaString)
  {
    MemoryStream Memory = new MemoryStream(StringToUFT8ByteArray(_SeriaString));
    XmlSerializer Serializer = new XmlSerializer(typeof(UserInfo));
    XmlTextWriter xmlTextWriter = new XmlTextWriter(Memory, Encoding.UTF8);

    XmlReaderSettings ReaderSettings = new XmlReaderSettings();
    ReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
    ReaderSettings.XmlResolver = null;

    return Serializer.Deserialize(XmlReader.Create(Memory, ReaderSettings));
  }

  private static string UFT8ByteArrayToString(byte[] _bytes)
  {
    UTF8Encoding Encoding = new UTF8Encoding();
    string SeriaString = Encoding.GetString(_bytes);
    return SeriaString;
  }

  private static byte[] StringToUFT8ByteArray(string _text)
  {
    UTF8Encoding Encoding = new UTF8Encoding();
    byte[] SeriaString = Encoding.GetBytes(_text);
    return SeriaString;
  }

  private static string MD5Encode(string _text)
  {
    return _text;
  }

  private static string MD5Decode(string _code)
  {
    return _code;
  }

  //加密
  public static string EncryptDES(string encryptString, string encryptKey)
  {
    try
    {
      // Only the first 8 characters of the key are used because DES takes an 8-byte key; a shorter
      // key string throws and lands in the catch.
      byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
      byte[] rgbIV = Keys;
      byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
      MemoryStream mStream = new MemoryStream();
      CryptoStream cStream = new CryptoStream(mStream, new DESCryptoServiceProvider().CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
      cStream.Write(inputByteArray, 0, inputByteArray.Length);
      cStream.FlushFinalBlock();
      // Base64 turns the cipher bytes into text that fits a PlayerPrefs string.
      return System.Convert.ToBase64String(mStream.ToArray());
    }
    catch
    {
      // On any failure the plain text is returned, so a save can store unencrypted XML; DecryptDES
      // then also fails and hands it back unchanged, and ReadFile can still parse it.
      return encryptString;
    }
  }

  //解密
  public static string DecryptDES(string decryptString, string decryptKey)
  {
    try
    {
      // The whole key string is used here, and DES requires it to encode to exactly 8 bytes,
      // otherwise the catch returns the input.
      byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
      byte[] rgbIV = Keys;
      byte[] inputByteArray = Convert.FromBase64String(decryptString);
      MemoryStream mStream = new MemoryStream();
      CryptoStream cStream = new CryptoStream(mStream, new DESCryptoServiceProvider().CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
      cStream.Write(inputByteArray, 0, inputByteArray.Length);
      cStream.FlushFinalBlock();
      return Encoding.UTF8.GetString(mStream.ToArray());
    }
    catch
    {
      // Returning the input unchanged on failure lets ReadFile try to parse it directly and, with
      // no UserInfo markers, reject it.
      return decryptString;
    }
  }

  /// <summary>
  /// A slot counts as free when its ID is empty, which is how FindEmptyAchieveNodeIndex and
  /// ClearAllInfo treat it.
  /// </summary>
  public class UserAchieveNode
  {
    public string ID;
    public int PersentCount;

    public UserAchieveNode()
    {
      ID = string.Empty;
      PersentCount = 0;
    }
  }// class UserAchieveNode

  /// <summary>
  /// A Score of -1 is the cleared default and OpenLevel raises it to 0; Stars starts at 0 and
  /// LevelScore only ever raises it.
  /// </summary>
  public class UserInfoLevelNode
  {
    public int Index;
    public float Score;
    public int Stars;

    public UserInfoLevelNode()
    {
      Index = 1;
      Score = -1;
    }

    public void ClearNodeInfo(int _index)
    {
      Index = _index;

      // Holding Right Shift during a reset gives every node a score of 10000 instead of -1.
      if (Input.GetKey(KeyCode.RightShift))
        Score = 10000;
      else
        Score = -1;
    }
  }

  /// <summary>
  /// Entry for one level; its own Score serves node 0 in the accessors, and nodes 1 to 16 live in
  /// LevelNodes.
  /// </summary>
  public class UserInfoLevel
  {
    public int Index;
    public float Score;
    // Nodes are numbered 1 to 16 (0 stands for the level itself), so slot 0 is not used.
    public UserInfoLevelNode[] LevelNodes = new UserInfoLevelNode[17];


    public UserInfoLevel()
    {
      Index = -1;
      Score = -1;

      for (int i = 0; i < 17; i++)
      {
        LevelNodes[i] = new UserInfoLevelNode();
      }
    }

    /// <summary>
    /// Resets all 17 node slots and numbers them 0 to 16 to match their array positions.
    /// </summary>
    public void ClearLevelInfo(int _index)
    {
      Index = _index;

      if (Input.GetKey(KeyCode.RightShift))
        Score = 10000;
      else
        Score = -1;

      for (int i = 0; i < 17; i++)
      {
        LevelNodes[i].ClearNodeInfo(i);
      }
    }
  }

  /// <summary>
  /// Public fields and a parameterless constructor are what XmlSerializer needs; a new profile has
  /// 10 skill slots, 6 levels and 128 achievement slots, but after loading the array sizes come
  /// from the stored XML.
  /// </summary>
  public class UserInfo
  {
    public string Name;
    public string CrtDate;

    // Cur Enter   
    public int CurLevelNode;
    /// <summary>
    /// Flat index of the most recently opened node, set by OpenLevel as (level - 1) * 16 + node.
    /// </summary>
    public int CurNewNode; 

    // Option
    public float MaxMusic;
    public float MaxSound;

    // High Rec
    public float HighScore;
    public int HighRank;
    public int HighCombo;

    // Boost Point
    public float[] SkillLevels = new float[10];
    public float[] SkillPoints = new float[10];

    // Level
    public UserInfoLevel[] Levels = new UserInfoLevel[6];

    // Achieve
    public UserAchieveNode[] UserAchieves = new UserAchieveNode[128];

    /// <summary>
    /// Set only by ClearAllInfo, true when Right Shift is held during a reset.
    /// </summary>
    public bool IsReleaseVersion;

    public UserInfo()
    {
      Name = string.Empty;
      CrtDate = string.Empty;

      CurLevelNode = 1;
      CurNewNode = 0;
      HighScore = 0;
      HighRank = 0;

      for (int i = 0; i < 6; i++)
      {
        Levels[i] = new UserInfoLevel();
      }

      for (int i = 0; i < SkillLevels.Length; i++)
      {
        SkillLevels[i] = 0;
      }

      for (int i = 0; i < SkillPoints.Length; i++)
      {
        SkillPoints[i] = 0;
      }

      IsReleaseVersion = false;

      MaxMusic = 1.0f;
      MaxSound = 1.0f;
    }

    public void ClearAllInfo(string _hero)
    {
      Name = _hero;
      // Creation stamp taken from local time when the profile is reset.
      CrtDate = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm");
      MaxMusic = 1.0f;
      MaxSound = 1.0f;

      CurLevelNode = 1;
      CurNewNode = 0;
      HighScore = 0;
      HighRank = 0;
      HighCombo = 0;

      for (int i = 0; i < 6; i++)
      {
        Levels[i].ClearLevelInfo(i);
      }

      for (int i = 0; i < SkillLevels.Length; i++)
      {
        SkillLevels[i] = 0f;
      }

      for (int i = 0; i < SkillPoints.Length; i++)
      {
        SkillPoints[i] = 0;
      }

      if (Input.GetKey(KeyCode.RightShift))
        IsReleaseVersion = true;
      else
        IsReleaseVersion = false;

      // Used slots are emptied but kept; slots that are still null stay null, so the achievement
      // searches have to skip nulls.
      for (int i = 0; i < UserAchieves.Length; i++)
      {
        if (UserAchieves[i] != null)
        {
          UserAchieves[i].ID = string.Empty;
          UserAchieves[i].PersentCount = 0;
        }
      }//成就记录 Begin

      BSAchieve.ResetAll();
    }//ClearAllInfo

    /// <summary>
    /// Returns the first slot that is null or has an empty ID, or -1 when all slots are in use.
    /// </summary>
    private int FindEmptyAchieveNodeIndex()
    {
      for (int i = 0; i < UserAchieves.Length; i++)
      {
        //--有的时候会出现空的这里特殊处理--true   BEGIN
        if (UserAchieves[i] == null)
        {
          return i;
        }
        //有的时候会出现空的这里特殊处理--true    END
        if (UserAchieves[i].ID == string.Empty)
        {
          return i;
        }
      }
      return -1;
    }//FindEmptyAchieveNodeIndex

    /// <summary>
    /// Returns the existing node for this ID, or else a new node placed in the first free slot;
    /// returns null when every slot is taken.
    /// </summary>
    public UserAchieveNode GetAchieveNodeForceOne(string ID)
    {
      UserAchieveNode Node = GetAchieveNode(ID);
      if (Node != null) return Node;

      int TheIndex = FindEmptyAchieveNodeIndex();
      if (TheIndex >= 0)
      {
        Node = new UserAchieveNode();
        Node.ID = ID;
        UserAchieves[TheIndex] = Node;
        return Node;
      }

      return null;
    }//GetAchieveNodeForceOne

    /// <summary>
    /// Runs before any slot search in GetAchieveNodeForceOne, so a missing array is rebuilt with
    /// 128 empty nodes first; it then returns null because no ID could have matched yet.
    /// </summary>
    public UserAchieveNode GetAchieveNode(string ID)
    {
      //--有的时候会出现空的这里特殊处理--true   BEGIN
      if (UserAchieves == null)
      {
        UserAchieves = new UserAchieveNode[128];
        for (int i = 0; i < UserAchieves.Length; i++)
        {
          UserAchieves[i] = new UserAchieveNode();
          UserAchieves[i].ID = string.Empty;
          UserAchieves[i].PersentCount = 0;
        }
        return null;
      }
      //有的时候会出现空的这里特殊处理--true    END

      for (int i = 0; i < UserAchieves.Length; i++)
      {
        //--有的时候会出现空的这里特殊处理--true   BEGIN
        if(UserAchieves[i] == null) continue;
        //有的时候会出现空的这里特殊处理--true    END

        if (UserAchieves[i].ID == ID)
        {
          return UserAchieves[i];
        }
      }

      return null;
    }//[ CheckAchieveNode ]
  }//class UserInfo
}//class BSUserFile
