/*
 * Each test class derives from LocalGame. Its field initializer points the engine host at the
 * repository's Resources folder and a new temporary persistent folder before any test body runs,
 * and its Dispose deletes that folder, so each test starts with an empty save area. The tests then
 * call the game's static helpers and managers directly: version strings and hot-update diffs,
 * splitting table strings, number and time formatting, XML config lookups, and the local save and
 * language settings. Singletons outlive a single test, so Use loads the quality settings only when
 * none are loaded yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The jobs that need no server (L8, L10, L11, L14, L15), through the game's own code in the
    // test's domain, with the game's Resources folder and a fresh persistent-data folder.
    public abstract class LocalGame : IDisposable
    {
        /// <summary>
        /// Initialized once per test instance, which xUnit creates for every test, so Use runs
        /// before each test method.
        /// </summary>
        protected readonly string Persistent = Use();

        /// <summary>
        /// Deletes recursively, removing whatever the test wrote under its persistent folder.
        /// </summary>
        public void Dispose() { Directory.Delete(Persistent, true); }

        /// <summary>
        /// Static so the field initializer can call it; it sets global engine paths and touches
        /// shared singletons.
        /// </summary>
        protected static string Use()
        {
            EngineHost.ResourcesPath = Path.Combine(Program.Repo, "002_BestHTTP", "Resources");
            // A GUID in N format makes the folder name unique for each test.
            var persistent = Path.Combine(Path.GetTempPath(), "GameRules-" + Guid.NewGuid().ToString("N"));
            EngineHost.PersistentDataPath = persistent;
            // As at the start: the settings loaded (ProxyUser.Init1), then the language manager,
            // whose Init readies the table loader.
            if (Singleton<ProxyUser>.Instance.QualitySettingData == null) Singleton<ProxyUser>.Instance.QualitySettingData = QualitySettingManager.Instance.Load();
            Singleton<LanguageResManager>.Instance.None();
            return persistent;
        }
    }

    /// <summary>
    /// Exercises version parsing and HotManager's manifest parsing, diff and size prompt on
    /// in-memory text, with no network.
    /// </summary>
    public class VersionAndHotUpdateDiffTests : LocalGame
    {

        [Fact]
        public void VersionsCompareByTheirNumbersNotTheirText()
        {
            // Reads 1000102 as 1|00|01|02, two decimal digits per part after the first, and
            // GetVersionStr turns the number back into the dotted form.
            Assert.Equal(1000102, VersionUtil.GetVersionValue("1.0.1.2"));
            Assert.Equal("1.0.1.2", VersionUtil.GetVersionStr(1000102));
            // An empty string gives 0 rather than an exception.
            Assert.Equal(0, VersionUtil.GetVersionValue(""));
            // The comparison is numeric: 10 beats 9 in the last part, although "10" sorts before
            // "9" as text.
            Assert.True(VersionUtil.BiggerVersion("1.0.0.10", "1.0.0.9"));
            // Equal versions are not bigger unless the third argument allows equality.
            Assert.False(VersionUtil.BiggerVersion("1.0.0.1", "1.0.0.1"));
            Assert.True(VersionUtil.BiggerVersion("1.0.0.1", "1.0.0.1", true));
            Assert.False(VersionUtil.BiggerVersion("1.0.0.1", "1.0.1.0"));
        }

        /// <summary>
        /// The first line carries the version and each later line one file with path, md5 and size
        /// in bytes; the lines end in CRLF and a blank line closes the text. 1048576 bytes is 1 MB
        /// and 524288 is 0.5 MB.
        /// </summary>
        const string Net = "{\"version\":\"1.0.0.2\"}\r\n"
            + "{\"path\":\"config/a.unity3d\",\"md5\":\"aaa\",\"size\":1048576}\r\n"
            + "{\"path\":\"Assembly-CSharp.dll\",\"md5\":\"ddd\",\"size\":2}\r\n"
            + "{\"path\":\"config/b.unity3d\",\"md5\":\"bbb\",\"size\":524288}\r\n"
            + "{\"path\":\"../outside.unity3d\",\"md5\":\"xxx\",\"size\":1}\r\n\r\n";

        [Fact]
        public void TheDiffListsChangedAndNewFilesInsideTheBundleFolderWithTheCodeLast()
        {
            var hot = new HotManager();
            var net = hot.GetHotVersionMD5Info(Net);
            Assert.Equal("1.0.0.2", net.versionInfo.version);
            // All four file lines are kept, including the one outside the bundle folder; the
            // version line is not counted.
            Assert.Equal(4, net.lst.Count);
            // The local manifest uses LF endings: a matches the net md5, b has a different one,
            // and the dll is absent.
            var local = hot.GetHotVersionMD5Info("{\"version\":\"1.0.0.1\"}\n{\"path\":\"config/a.unity3d\",\"md5\":\"aaa\",\"size\":1048576}\n{\"path\":\"config/b.unity3d\",\"md5\":\"old\",\"size\":1}");

            var diff = hot.DifferentMD5Info(net, local);
            // a is unchanged and left out; b changed; the dll is new and comes last although
            // listed before b; ../outside.unity3d is dropped.
            Assert.Equal(new[] { "config/b.unity3d", "Assembly-CSharp.dll" }, diff.Select(f => f.path));
            // A null net manifest gives an empty list.
            Assert.Empty(hot.DifferentMD5Info(null, local));
        }

        [Fact]
        public void TheUpdatePromptSizeIsTheMissingFilesInMegabytesToOneDecimal()
        {
            // The build's own list (Resources/md5.txt) names no file, so every file on the CDN's
            // list is missing: 1 MB + 0.5 MB + 2 bytes.
            var hot = new HotManager();
            // Feeds the manifest bytes as a successful download; HandleUpdateTip then compares
            // them with the build's own list.
            hot.DownloadCurMD5Callback(true, Encoding.UTF8.GetBytes(Net));
            double size;
            Assert.True(hot.HandleUpdateTip(out size));
            // The bytes beyond 1.5 MB vanish when the size is rounded to one decimal.
            Assert.Equal(1.5, size);

            // A manifest with only a version line lists no missing file, so there is no prompt.
            hot.DownloadCurMD5Callback(true, Encoding.UTF8.GetBytes("{\"version\":\"1.0.0.0\"}"));
            Assert.False(hot.HandleUpdateTip(out size));
        }
    }

    public class TextNumberAndTimeHelperTests : LocalGame
    {

        [Fact]
        public void TableStringsSplitIntoGroupsAndNumbers()
        {
            // '|' separates groups and '~' separates values within a group: "1~2|3" gives
            // [[1,2],[3]].
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3 } }, ToolUtils.GetSplitStringToInt("1~2|3").Select(g => g.ToArray()));
            // A part that is not a number reads as 0 instead of failing.
            Assert.Equal(new[] { 5, 0 }, ToolUtils.GetSplitStringToInt("5~x")[0]);
            Assert.Equal(new[] { new[] { "a", "b" }, new[] { "c" } }, ToolUtils.GetSplitStringToString("a~b|c").Select(g => g.ToArray()));
            // Turns the backslash-n pair into a real newline.
            Assert.Equal("a\nb", ToolUtils.Escaping("a\\nb"));
            Assert.Equal("中文", ToolUtils.UnicodeToString("\\u4e2d\\u6587"));
        }

        [Fact]
        public void NumberChecksLengthsAndFormats()
        {
            Assert.True(ToolUtils.IsNumeric("123"));
            // A minus sign makes the text non-numeric, and so does an empty string.
            Assert.False(ToolUtils.IsNumeric("-1"));
            Assert.False(ToolUtils.IsNumeric(""));
            // Leading zeros are accepted.
            Assert.True(MailUtil.IsNumber("007"));
            Assert.False(MailUtil.IsNumber("7a"));
            // Both length helpers count each ASCII letter as 1 and this CJK character as 3: 1 + 1
            // + 3 = 5.
            Assert.Equal(5, ToolUtils.CalculatePlaces("ab中"));
            Assert.Equal(5, ToolUtils.getStringLength("ab中"));
            Assert.Equal(0, ToolUtils.getStringLength(""));
            Assert.Equal("3/5", TextUtil.NumFormat1(3, 5));
            Assert.Equal("(3/5)", TextUtil.NumFormat2(3, 5));
            Assert.Equal("3-5", TextUtil.NumFormat3(3, 5));
            Assert.Equal("1001.png", HeadUtil.GetIconStr("1001"));
            // The package type is chosen by address and port together.
            Assert.Equal(PackageType.固平包, PackageUtil.GetPackageTypeByIp("172.31.100.211", "10090"));
            Assert.Equal(PackageType.外网测试, PackageUtil.GetPackageTypeByIp("127.0.0.1", "10081"));
        }

        [Fact]
        public void TimesFormatAndConvertBothWays()
        {
            // 3725 s is 1 h 2 min 5 s; hours neither wrap at 24 nor stop at two digits, so 360000
            // s gives 100.
            Assert.Equal("01:02:05", ToolUtils.FormatDayTime(3725));
            Assert.Equal("100:00:00", ToolUtils.FormatDayTime(360000));
            // Only the largest whole unit is shown, truncated: 90 minutes reads 1 hour and 150
            // seconds reads 2 minutes.
            Assert.Equal("1" + TextUtil.Hours, ToolUtils.GetRemainTime(TimeSpan.FromMinutes(90)));
            Assert.Equal("2" + TextUtil.Minutes, ToolUtils.GetRemainTime(TimeSpan.FromSeconds(150)));
            Assert.Equal("59" + TextUtil.Second, ToolUtils.GetRemainTime(TimeSpan.FromSeconds(59)));
            // GetDataTime takes seconds and GetDateFromLong milliseconds; both give the same
            // DateTime for the same instant, and GetTimeStamp returns seconds.
            DateTime t = ToolUtils.GetDataTime(1700000000);
            Assert.Equal(1700000000, ToolUtils.GetTimeStamp(t));
            Assert.Equal(t, ToolUtils.GetDateFromLong(1700000000000));
            // The calendar date decides, not a 24-hour window: two minutes across midnight fall on
            // different days.
            Assert.True(ToolUtils.IsSameDay(new DateTime(2023, 11, 14, 0, 1, 0), new DateTime(2023, 11, 14, 23, 59, 0)));
            Assert.False(ToolUtils.IsSameDay(new DateTime(2023, 11, 14, 23, 59, 0), new DateTime(2023, 11, 15, 0, 1, 0)));
        }
    }

    public class ConfigLookupTests : LocalGame
    {

        [Fact]
        public void ATableRowIsFoundByItsIdAndAMissingIdGivesNullOrTheFirstRow()
        {
            // Looks up a row of the battle stage table, loaded from the Resources XML, by its
            // numeric id.
            var stage = BattleStageConfig.FindbattlestageById(100102);
            Assert.Equal("溪边营地", stage.name);
            Assert.Equal(100101, stage.front);
            Assert.Equal(1001, stage.battle_id);
            // An unknown id gives null, or with the second argument true the table's first row, id
            // 1000101.
            Assert.Null(BattleStageConfig.FindbattlestageById(9));
            Assert.Equal(1000101, BattleStageConfig.FindbattlestageById(9, true).id);
            // The cached dictionary and ReadXmlOld agree on the row count for the same file.
            Assert.Equal(BattleStageConfig.GetDict().Count, Singleton<GameDataManager>.Instance.ReadXmlOld("BattleStageConfig.xml").Count);
        }

        [Fact]
        public void TheRowsAreTheChildrenOfTheRootNamedAfterTheFileAndEmptyCellsReadAsDefaults()
        {
            var gdm = Singleton<GameDataManager>.Instance;
            // The rows are the root's children, and the root must be named after the file without
            // its extension, here T.
            Assert.Equal(2, gdm.GetNode("T.xml", "<?xml version=\"1.0\"?><T><r/><r/></T>").Count);
            // With a root of another name no node is found, which surfaces as a
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => gdm.GetNode("T.xml", "<U><r/></U>"));
            // Empty cells read as -1 for ints and 0 for floats.
            Assert.Equal(-1, gdm.GetInt(""));
            Assert.Equal(0f, gdm.GetFloat(""));
            Assert.Equal(12, gdm.GetInt("12"));
        }
    }

    public class LocalSaveAndLanguageTests : LocalGame
    {

        [Fact]
        public void GameDataIsSavedAndLoadedForThisDeviceOnly()
        {
            // GameDataManager keeps its file in Application.dataPath, the folder above Resources.
            EngineHost.ResourcesPath = Path.Combine(Persistent, "Resources");
            var file = Path.Combine(Persistent, "tankyWarData.dat");
            try
            {
                var first = new GameDataManager();
                // Awake on a fresh manager writes the file with default values when none exists.
                first.Awake();
                Assert.True(File.Exists(file));
                Assert.Equal("Player", first.gameData.PlayerName);
                first.gameData.PlayerName = "Aria";
                first.gameData.MusicVolume = 0.3f;
                first.Save();

                // A second manager reads the saved values back from the file.
                var again = new GameDataManager();
                again.Awake();
                Assert.Equal("Aria", again.gameData.PlayerName);
                Assert.Equal(0.3f, again.gameData.MusicVolume);

                // The file stores the device identifier in a key element; replacing it makes the
                // data look like another device's.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<key>" + SystemInfo.deviceUniqueIdentifier + "</key>", "<key>another device</key>"));
                var other = new GameDataManager();
                other.Awake();
                // Data keyed to another device is not loaded, so the defaults return, and the file
                // keeps the foreign key.
                Assert.Equal("Player", other.gameData.PlayerName);
                Assert.Contains("another device", File.ReadAllText(file));
            }
            finally { EngineHost.ResourcesPath = Path.Combine(Program.Repo, "002_BestHTTP", "Resources"); }
        }

        [Fact]
        public void SettingsAreKeptInPlayerPrefsAndTheLanguageTableFollowsTheSetting()
        {
            // With no saved preferences, Language is 0.
            Assert.Equal(0, QualitySettingManager.Instance.Load().Language);
            QualitySettingManager.Instance.Save(new QualitySettingData { Language = 1, MusicLevel = 2 });
            EngineHost.PersistentDataPath = Persistent;   // PlayerPrefs read again from their file
            var saved = QualitySettingManager.Instance.Load();
            Assert.Equal(1, saved.Language);
            Assert.Equal(2, saved.MusicLevel);
            // Language 1 maps to the _tw suffix, which GetPoltByLanguageStr appends to a table
            // name.
            Assert.Equal("Language_tw", Singleton<LanguageResManager>.Instance.GetLanguageStr(Singleton<ProxyUser>.Instance.QualitySettingData.Language));
            Assert.Equal("PoltConfig_tw", Singleton<LanguageResManager>.Instance.GetPoltByLanguageStr("PoltConfig", 1));

            Singleton<ProxyUser>.Instance.QualitySettingData.Language = 0;
            // LoadLanguage follows the language in ProxyUser's settings, here set back to 0 to
            // pick the _cn table.
            Singleton<LanguageResManager>.Instance.LoadLanguage();
            Assert.Equal("Language_cn", Singleton<LanguageResManager>.Instance.LanguageName);
            Assert.Equal("关闭", LanguageConfig.Get("Common_Close"));
            // An unknown key gives an empty string, not null or the key.
            Assert.Equal("", LanguageConfig.Get("No_Such_Key"));
        }
    }
}
