/*
 * Two checks run in the order a game start uses. The first covers GameConfig's resource
 * versioning: InitCachedConfig takes the shipped manifest, InitLocalConfig reads what was
 * downloaded, and InitRemoteConfig takes the server's manifest, after which the update, delete and
 * load-version queries compare the three. SaveConfig writes the downloaded state to
 * LOCAL_CFG_PATH, so the test deletes that file before and after it runs. The second check covers
 * ProtypePool: despawned objects queue per item type and are handed out again before new copies
 * are cloned.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    /// <summary>
    /// Each line under [version] is name=version; the shipped build holds program 1, commonconfig 3
    /// and Tank/T34 2.
    /// </summary>
    const string SHIPPED = "[setting]\ngameVersion=1.0.0\n[version]\nprogram=1\ncommonconfig=3\nTank/T34=2\n";

    /// <summary>
    /// Remote manifests keep the same header, so only the version lines differ between rounds.
    /// </summary>
    static byte[] Manifest(string versions)
    {
        return Encoding.UTF8.GetBytes("[setting]\ngameVersion=1.0.0\n[version]\n" + versions);
    }

    [Fact]
    public void Only_bundles_whose_remote_version_is_neither_shipped_nor_downloaded_are_fetched()
    {
        // A file saved by an earlier run would count as downloaded and change which bundles are
        // fetched.
        FileTools.DeleteFile(GameConfig.LOCAL_CFG_PATH);
        try
        {
            // first start: nothing downloaded yet
            GameConfig.InitCachedConfig(SHIPPED);
            GameConfig.InitLocalConfig();
            GameConfig.InitRemoteConfig(Manifest("program=2\ncommonconfig=3\nTank/T34=2\nTank/KV=1\n"));

            // program 2 differs from shipped 1 and Tank/KV is new, so both are fetched.
            // commonconfig 3 and Tank/T34 2 equal the shipped versions and are skipped, which
            // gives the count of 2.
            Dictionary<string, string> update = GameConfig.GetNeedUpdateRes();
            Assert.Equal(2, update.Count);
            Assert.Equal("2", update["program"]);
            Assert.Equal("1", update["Tank/KV"]);
            Assert.Empty(GameConfig.GetNeedDeleteRes());
            // the downloaded program is the one to load: its version differs from the shipped one
            Assert.Equal("2", GameConfig.GetConfig("program"));
            // The cached side keeps the shipped version even when a newer download is the one
            // loaded.
            Assert.Equal("1", GameConfig.GetCachedConfig("program"));
            Assert.Equal(GameConfig.GetConfig("commonconfig"), GameConfig.GetCachedConfig("commonconfig"));

            // the downloads finished; next start the remote manifest moves program on
            GameConfig.SaveConfig();
            GameConfig.InitCachedConfig(SHIPPED);
            GameConfig.InitLocalConfig();
            GameConfig.InitRemoteConfig(Manifest("program=3\ncommonconfig=3\nTank/T34=2\nTank/KV=1\n"));

            // program 3 differs from local 2, so it is fetched and the old 2 is queued for
            // deletion. Tank/KV 1 matches the local copy, and the rest match the shipped manifest.
            update = GameConfig.GetNeedUpdateRes();
            Assert.Single(update);
            Assert.Equal("3", update["program"]);
            Dictionary<string, string> delete = GameConfig.GetNeedDeleteRes();
            Assert.Single(delete);
            Assert.Equal("2", delete["program"]);

            // without the remote manifest the last download is used
            GameConfig.InitRemoteConfig(null);
            Assert.Equal("2", GameConfig.GetConfig("program"));
            Assert.Empty(GameConfig.GetNeedUpdateRes());
        }
        finally
        {
            // Runs even when an assert fails, so a leftover file cannot affect the next run.
            FileTools.DeleteFile(GameConfig.LOCAL_CFG_PATH);
        }
    }

    [Fact]
    public void A_despawned_item_is_handed_out_again_before_a_new_copy_is_made()
    {
        // The prototypes must be assigned before the first SpawnObject, which clones them.
        ProtypePool pool = new GameObject("pool").AddComponent<ProtypePool>();
        pool.MailItemProtype = new GameObject("MailRow");
        pool.TankItemProtype = new GameObject("TankCell");
        GameObject first = null, second = null, cell = null, third = null;
        try
        {
            first = pool.SpawnObject(ProtypePool.ProtypeType.MailItem);
            second = pool.SpawnObject(ProtypePool.ProtypeType.MailItem);
            Assert.NotSame(first, second);
            Assert.NotSame(pool.MailItemProtype, first);

            // The second despawn of the same object must not queue it twice; the spawns that
            // follow check this.
            pool.DespawnObject(first, ProtypePool.ProtypeType.MailItem);
            pool.DespawnObject(first, ProtypePool.ProtypeType.MailItem);
            Assert.False(first.activeSelf);

            // a waiting mail row is not a tank cell
            cell = pool.SpawnObject(ProtypePool.ProtypeType.TankItem);
            Assert.NotSame(first, cell);

            Assert.Same(first, pool.SpawnObject(ProtypePool.ProtypeType.MailItem));
            // despawned twice, still handed out once
            third = pool.SpawnObject(ProtypePool.ProtypeType.MailItem);
            Assert.NotSame(first, third);
            Assert.NotSame(second, third);
        }
        finally
        {
            // The prototypes and the pool object are destroyed too. The null check covers objects
            // never created when an assert fails early.
            foreach (GameObject go in new GameObject[] { first, second, cell, third, pool.MailItemProtype, pool.TankItemProtype, pool.gameObject })
            {
                if (go != null)
                {
                    Object.DestroyImmediate(go);
                }
            }
        }
    }
}
