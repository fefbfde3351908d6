/*
 * A mail message is saved with LocalData.Set under a random flag and read back with LocalData.Get,
 * and each field is compared. A second check loads a flag that was never saved. FileOf rebuilds
 * the file path from the flag and the player id so the saved file can be deleted afterwards.
 */
using System;
using System.IO;
using game_common.net_msg;
using Xunit;

/// <summary>
/// LocalData.Set/Get: a message saved to its file under persistentDataPath reads back with its fields.
/// </summary>
public class LocalDataTests
{
    [Fact]
    public void SavedMessageLoadsBackWithItsFields()
    {
        // The "N" format gives 32 hex digits without hyphens, so each run gets its own file name.
        string flag = "test" + Guid.NewGuid().ToString("N");
        MsgMailInfo saved = new MsgMailInfo();
        MailData mail = new MailData { id = 12, label = "reward", text = "well done", time = 1700000000u, state = 1 };
        mail.itemdata.Add(new BagData { itemid = 501, num = 3 });
        saved.mail.Add(mail);

        Assert.True((bool)LocalData.Set(saved, flag));
        try
        {
            // The round trip needs only the flag and the message type.
            MsgMailInfo loaded = LocalData.Get<MsgMailInfo>(flag);

            MailData got = Assert.Single(loaded.mail);
            Assert.Equal(12u, got.id);
            Assert.Equal("reward", got.label);
            Assert.Equal("well done", got.text);
            Assert.Equal(1700000000u, got.time);
            Assert.Equal(1, got.state);
            BagData item = Assert.Single(got.itemdata);
            Assert.Equal(501, item.itemid);
            Assert.Equal(3, item.num);
        }
        finally
        {
            // Deleted even when an assert fails, so runs do not accumulate files.
            File.Delete(FileOf(flag));
        }
    }

    [Fact]
    public void LoadingWhatWasNeverSavedGivesNull()
    {
        Assert.Null(LocalData.Get<MsgMailInfo>("never" + Guid.NewGuid().ToString("N")));
    }

    static string FileOf(string flag)
    {
        // The file name joins the lowercased message type, the flag and the player id.
        return UnityEngine.Application.persistentDataPath + "/msgmailinfo_" + flag + "_" + PlayerData.instance.playerId + ".bytes";
    }
}
