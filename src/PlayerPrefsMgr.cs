/*
 * Stores four protobuf messages, each in its own file: the unit record with gold, settings, bag
 * items and work. Each message is cached in a field and read from disk only while that field is
 * null. Changes are made in memory, and a save rewrites the whole file from the message.
 * MaoMiUnitInfo copies itself in and out through the overloads that take it. Work is stored as an
 * absolute end time, so the remaining seconds can be recomputed after a restart.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Google.Protobuf;
using TalvaFen;

public class PlayerPrefsMgr : Singleton<PlayerPrefsMgr> {
    //-----setting
    private TalvaFen.CalsaDexData miaoptotoData;
    /// <summary>
    /// Each field caches one message. The Load methods read a file only while the matching field is
    /// null, so later loads keep the in-memory copy.
    /// </summary>
    private TalvaFen.SettingData settingData ;
    private TalvaFen.BagItemData bagitemsData;
    private TalvaFen.WorkData  workData  ;

    /// <summary>
    /// Each message lives in its own file under Application.persistentDataPath.
    /// </summary>
    private string protoInfoPath = Application.persistentDataPath + "/playerproto.db";
    private string protoSettingPath = Application.persistentDataPath + "/settingproto.db";
    private string protoItemBagPath = Application.persistentDataPath + "/itembagproto.db";
    private string protoWorkPath = Application.persistentDataPath + "/itemworkproto.db";

    /// <summary>
    /// The file is deleted and recreated, then the whole serialized message is written.
    /// miaoptotoData must already be set, as a load or SaveUserInfoData(MaoMiUnitInfo) does. The
    /// other three Save methods follow the same pattern.
    /// </summary>
    public void SaveUserInfoData()
    {
        string filePath = protoInfoPath;

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        byte[] bytes = this.miaoptotoData.ToByteArray();
        fileStream.Write(bytes, 0, bytes.Length);
        fileStream.Flush();
        fileStream.Close();
    }

    public void SaveUserSettingData()
    {
        string filePath = protoSettingPath;

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        byte[] bytes = this.settingData.ToByteArray();
        fileStream.Write(bytes, 0, bytes.Length);
        fileStream.Flush();
        fileStream.Close();
    }

    public void SaveUserWorkData()
    {
        string filePath = protoWorkPath;

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        byte[] bytes = this.workData.ToByteArray();
        fileStream.Write(bytes, 0, bytes.Length);
        fileStream.Flush();
        fileStream.Close();
    }

    public void SaveUserItemBagData()
    {
        string filePath = protoItemBagPath;

        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        byte[] bytes = this.bagitemsData.ToByteArray();
        fileStream.Write(bytes, 0, bytes.Length);
        fileStream.Flush();
        fileStream.Close();

    }

    /// <summary>
    /// The item list is rebuilt from items instead of merged, so the file matches the dictionary.
    /// Ids and counts are cast from uint to int.
    /// </summary>
    public void SaveUserItemBagData(Dictionary<uint, ItemInfo> items)
    {
        if (this.bagitemsData == null)
        {
            this.bagitemsData = new BagItemData();
        }

        this.bagitemsData.Items.Clear();
        foreach (var item in items)
        {
            BagItem proto = new BagItem();
            proto.ItemId = (int)item.Value.itemId;
            proto.ItemCount = (int)item.Value.itemNum;
            this.bagitemsData.Items.Add(proto);
        }

        SaveUserItemBagData();

    }

    //load
    public void LoadUserInfoData()
    {
        // The file is read only on first use. A missing file is created empty, and an empty file
        // leaves the default message in place.
        if (this.miaoptotoData == null)
        {
            this.miaoptotoData = new CalsaDexData();
            if (!File.Exists(protoInfoPath))
            {
                FileStream fileStream = File.Create(protoInfoPath);
                fileStream.Close();
            }
            else
            {
                FileStream fileStream = File.OpenRead(protoInfoPath);
                if (fileStream.Length > 0)
                {
                    // The whole file is read into one array and parsed as a single message.
                    byte[] array = null;
                    array = new byte[fileStream.Length];
                    fileStream.Read(array, 0, (int)fileStream.Length);
                    fileStream.Close();
                    fileStream.Dispose();
                    this.miaoptotoData = (CalsaDexData)CalsaDexData.Descriptor.Parser.ParseFrom(array);
                }
                else
                {
                    fileStream.Close();
                }
            }
        }
    }

    /// <summary>
    /// Volumes default to 1 before reading, and a new file is written straight away so those
    /// defaults persist; a saved record replaces them entirely, and an empty file is a saved record
    /// of zeros, since protobuf writes no bytes for it.
    /// </summary>
    public void LoadUserSettingData()
    {
        if (this.settingData == null)
        {
            this.settingData = new SettingData();
            this.settingData.MusicVolum = 1;
            this.settingData.SoundVolum = 1;
            
            if (!File.Exists(protoSettingPath))
            {
                FileStream fileStream = File.Create(protoSettingPath);
                fileStream.Close();
                SaveUserSettingData();
            }
            else
            {
                FileStream fileStream = File.OpenRead(protoSettingPath);
                if (fileStream.Length > 0)
                {
                    byte[] array = null;
                    array = new byte[fileStream.Length];
                    fileStream.Read(array, 0, (int)fileStream.Length);
                    fileStream.Close();
                    fileStream.Dispose();
                    this.settingData = (SettingData)SettingData.Descriptor.Parser.ParseFrom(array);
                }
                else
                {
                    fileStream.Close();
                    this.settingData = new SettingData();
                }
            }
        }
    }

    public void LoadUserWorkData()
    {
        if (this.workData == null)
        {
            this.workData = new WorkData();
            if (!File.Exists(protoWorkPath))
            {
                FileStream fileStream = File.Create(protoWorkPath);
                fileStream.Close();
            }
            else
            {
                FileStream fileStream = File.OpenRead(protoWorkPath);
                if (fileStream.Length > 0)
                {
                    byte[] array = null;
                    array = new byte[fileStream.Length];
                    fileStream.Read(array, 0, (int)fileStream.Length);
                    fileStream.Close();
                    fileStream.Dispose();
                    this.workData = (WorkData)WorkData.Descriptor.Parser.ParseFrom(array);
                }
                else
                {
                    fileStream.Close();
                }
            }
        }
    }

    public void LoadUserItemBagData()
    {
        if (this.bagitemsData == null)
        {
            this.bagitemsData = new BagItemData();
            if (!File.Exists(protoItemBagPath))
            {
                FileStream fileStream = File.Create(protoItemBagPath);
                fileStream.Close();
            }
            else
            {
                FileStream fileStream = File.OpenRead(protoItemBagPath);
                if (fileStream.Length > 0)
                {
                    byte[] array = null;
                    array = new byte[fileStream.Length];
                    fileStream.Read(array, 0, (int)fileStream.Length);
                    fileStream.Close();
                    fileStream.Dispose();
                    this.bagitemsData = (BagItemData)BagItemData.Descriptor.Parser.ParseFrom(array);
                }
                else
                {
                    fileStream.Close();
                }
            }
        }

    }

    /// <summary>
    /// The bag is loaded first if needed, then each saved item is added. Dictionary.Add throws on a
    /// key already in dbitems, so dbitems must not already hold these ids.
    /// </summary>
    public void LoadUserItemBagData(Dictionary<uint, uint> dbitems)
    {
        if (this.bagitemsData == null)
        {
            LoadUserItemBagData();
        }

        foreach (var item in this.bagitemsData.Items)
        {
            dbitems.Add((uint)item.ItemId, (uint)item.ItemCount);
        }
    }

    /// <summary>
    /// Each load skips a message that is already cached, so calling this again rereads nothing.
    /// </summary>
    public void LoadUserData()
    {
        LoadUserInfoData();
        LoadUserSettingData();
        LoadUserItemBagData();
        LoadUserWorkData();
    }

    public int GetSoundVolum()
    {
        // A getter loads all four messages, not only the one it reads, when its cache is empty.
        if (this.settingData == null)
        {
            LoadUserData();
        }
        return this.settingData.SoundVolum;
    }

    public int GetMusicVolum()
    {
        if (this.settingData == null)
        {
            LoadUserData();
        }
        return this.settingData.MusicVolum;
    }

    public void SetSoundVolum(int p)
    {
        if (this.settingData == null)
        {
            LoadUserData();
        }
        this.settingData.SoundVolum = p;

        // Each setter writes the settings file on every call.
        SaveUserSettingData();
    }

    public void SetMusicVolum(int p)
    {
        if (this.settingData == null)
        {
            LoadUserData();
        }
        this.settingData.MusicVolum = p;
        SaveUserSettingData();
    }

    public int GetMiaoId()
    {
        if (this.miaoptotoData == null)
        {
            LoadUserData();
        }

        return this.miaoptotoData.MiaoId;
    }

    /// <summary>
    /// Copies the cached record into the unit. The loop stops at the shorter of CALSADEX_PROP_MAX
    /// and the stored list. A shorter list leaves the unit's remaining properties as they were.
    /// </summary>
    public void LoadUserInfoData(MaoMiUnitInfo maoMiUnitInfo, int curTimestamp)
    {
        if (this.miaoptotoData == null)
        {
            LoadUserData();
        }

        maoMiUnitInfo.miaoId = (uint)this.miaoptotoData.MiaoId;
        maoMiUnitInfo.createTimestamp = this.miaoptotoData.CreateTimeStamp;
        maoMiUnitInfo.szNickName = this.miaoptotoData.NickName;
        for (int i = 0; i < Common.CALSADEX_PROP.CALSADEX_PROP_MAX && i < this.miaoptotoData.PropertyList.Count; ++i)
        {
            maoMiUnitInfo.property[i] = this.miaoptotoData.PropertyList[i];
        }

        maoMiUnitInfo.unitState = this.miaoptotoData.UnitState;
        maoMiUnitInfo.dabianValue = this.miaoptotoData.DabianValue;
        maoMiUnitInfo.xiaobianValue = this.miaoptotoData.XiaobianValue;
        maoMiUnitInfo.dabianCount = this.miaoptotoData.DabianCount;
        maoMiUnitInfo.xiaobianCount = this.miaoptotoData.XiaobianCount;
        maoMiUnitInfo.offLineSecond = this.miaoptotoData.LastOfflineTimeStamp;
    }

    public void SaveUserInfoData(MaoMiUnitInfo maoMiUnitInfo)
    {
        if (this.miaoptotoData == null)
        {
            this.miaoptotoData = new CalsaDexData();
        }

        this.miaoptotoData.MiaoId = (int)maoMiUnitInfo.miaoId;
        // This is stamped with the current time on each save, so it records when the unit was last
        // saved.
        this.miaoptotoData.LastOfflineTimeStamp = (int)Utility.GetCurTimeStamp();
        // The property list is rebuilt rather than updated in place, so after a save it holds
        // CALSADEX_PROP_MAX entries.
        this.miaoptotoData.PropertyList.Clear();
        for (int i = 0; i < Common.CALSADEX_PROP.CALSADEX_PROP_MAX; ++i)
        {
            this.miaoptotoData.PropertyList.Add(maoMiUnitInfo.property[i]);
        }

        this.miaoptotoData.UnitState = maoMiUnitInfo.unitState;
        this.miaoptotoData.DabianValue = maoMiUnitInfo.dabianValue;
        this.miaoptotoData.XiaobianValue = maoMiUnitInfo.xiaobianValue;
        this.miaoptotoData.DabianCount = maoMiUnitInfo.dabianCount;
        this.miaoptotoData.XiaobianCount = maoMiUnitInfo.xiaobianCount;
        this.miaoptotoData.CreateTimeStamp = (int)maoMiUnitInfo.createTimestamp;
        this.miaoptotoData.NickName = maoMiUnitInfo.szNickName;

        // Gold is not written here, so the file keeps the value set by SetGold or loaded earlier.
        SaveUserInfoData();
    }

    public int GetGold()
    {
        if (this.miaoptotoData == null)
        {
            LoadUserData();
        }

        return this.miaoptotoData.Gold;
    }

    public void SetGold(int value)
    {
        if (this.miaoptotoData == null)
        {
            LoadUserData();
        }
        // Gold shares the info record, so setting it rewrites the whole record file.
        this.miaoptotoData.Gold = value;

        SaveUserInfoData();
    }


    //work

    public void SaveMiaoWorkInfo(MiaoWork work)
    {
        if (this.workData == null)
        {
            this.workData = new WorkData();
        }

        // A null job clears only Valid, which leaves the old end time and pay in the message.
        if (work == null)
        {
            this.workData.Valid = 0;
        }
        else
        {
            this.workData.Valid = 1;
            int curTime = (int)Utility.GetCurTimeStamp();
            // The end time is stored as an absolute value. For example, at time 1000 with 300
            // seconds left, EndTime is 1300.
            this.workData.EndTime = curTime + work.param2;
            this.workData.Param1 = work.param1;
            this.workData.MaxTime = work.maxTime;
            SaveUserWorkData();
        }

        SaveUserWorkData();
    }

    public MiaoWork GetMiaoWorkInfo()
    {
        if (this.workData == null)
        {
            LoadUserWorkData();
        }

        if (this.workData.Valid == 0)
        {
            return null;
        }
        int curTime = (int)Utility.GetCurTimeStamp();
        // Remaining seconds come from the end time. For example, EndTime 1300 read at 1250 gives
        // 50. A result of zero or less means the job ended while the game was closed.
        return new MiaoWork(this.workData.Param1, this.workData.EndTime- curTime, this.workData.MaxTime);
    }

    //workend

}
