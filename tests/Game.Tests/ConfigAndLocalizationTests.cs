using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ConfigAndLocalizationTests : GameTest
    {
        /// <summary>
        /// Captured when the test object is built, so tests that switch to ja-JP, nl-NL, zh-CN or
        /// de-DE can hand the runner's culture back in Dispose.
        /// </summary>
        readonly CultureInfo _uiCulture = CultureInfo.CurrentUICulture;

        public override void Dispose()
        {
            CultureInfo.CurrentUICulture = _uiCulture;
            base.Dispose();
        }

        /// <summary>
        /// T is added before LocalizationLabel, so the label is attached to a GameObject that
        /// already holds the text it writes to. With a null key no localization is requested and
        /// the text is left as it is.
        /// </summary>
        static T Label<T>(string key = null) where T : Component
        {
            var go = new GameObject("Label");
            var text = go.AddComponent<T>();
            var label = go.AddComponent<LocalizationLabel>();
            if (key != null) label.ChangeLocalization(key);
            return text;
        }

        [Fact]
        public void ConfigTableLoadsAndGetDataReturnsRowsByStringAndIntIdOrANewVoForAnUnknownId()
        {
            var scientist = AchievementCfg.Instance.GetData("Scientist");
            Assert.Equal("Achievement_Scientist_Title", scientist.title);
            Assert.Equal(3, scientist.totalCount);
            Assert.Equal(AchievementType.Hide, scientist.type);

            var pill = PillCfg.Instance.GetData(2);
            Assert.Equal(new[] { "3", "4" }, pill.UnlockDiary);
            Assert.True(pill.IsRedPill);
            // ConfigList keeps table order, "1" then "2".
            Assert.Equal(new[] { "1", "2" }, PillCfg.Instance.ConfigList.Select(p => p.Id));

            // An unknown string id gives a new, empty row object rather than null; only its id is
            // null. An unknown int id (99) behaves the same.
            var unknown = AchievementCfg.Instance.GetData("NoSuchAchievement");
            Assert.NotNull(unknown);
            Assert.Null(unknown.id);
            Assert.Null(PillCfg.Instance.GetData(99).Id);

            // The editor table's English change flag is saved and read back.
            var table = System.IO.Path.Combine(Resources.Root, "Config/localize/localize_AllEditor.csv");
            // The table exists only around the first read of Instance and is deleted right after,
            // so the config is built from a header line with no rows and no file is left behind
            // for other tests.
            System.IO.File.WriteAllText(table, "id,localize_CN\r\n");
            var editorCfg = Localize_AllEditorCfg.Instance;
            System.IO.File.Delete(table);
            var row = new CSVLine();
            row.SetData(new Dictionary<string, string> { { "id", "Windowed" } });
            // Round trip: decode, set the English flag, write back with GetTableData, decode
            // again. The flag survives only if GetTableData writes it to a column DecodeCSVLine
            // reads.
            var editorVo = editorCfg.DecodeCSVLine(row, out _);
            editorVo.SetIsNewChange(LanguageId.English, true);
            row.SetData(editorCfg.GetTableData(editorVo));
            Assert.True(editorCfg.DecodeCSVLine(row, out _).localize_AllEditorItems.Single(i => i.languageId == LanguageId.English).isNewChange);
        }

        [Fact]
        public void SavedLanguageIsLoadedAtInitAndChangingItRelabelsTheLabels()
        {
            Visitor.UserData.LanguageId = LanguageId.German; // saved; localization not started yet
            // As FrameWork.LoginSuccess does.
            Visitor.Localization.Init(Visitor.UserData.LanguageId, LanguageId.None, LanguageId.English);
            var go = Inactive("Label");
            var text = go.AddComponent<Text>();
            go.AddComponent<LocalizationLabel>().key = "ConfrimExitGame";
            // Activating the GameObject is what applies the key set while it was inactive, so the
            // German text is checked only after this.
            go.SetActive(true);
            Assert.Equal(LanguageId.German, Visitor.Localization.CurrentLanguage);
            Assert.Equal("Möchtest du das Spiel beenden?", text.text);

            // Setting the user data is enough: live labels are relabelled and the id is stored in
            // global save data under "Current_Language", without calling ChangeLanguage.
            Visitor.UserData.LanguageId = LanguageId.Chinese; // as the settings dropdown does
            Assert.Equal("确定要退出游戏吗？", text.text);
            Assert.Equal(LanguageId.Chinese, (LanguageId)Visitor.SaveData.Global.GetInt("Current_Language"));
        }

        [Fact]
        public void WithNoSavedLanguageTheDeviceLanguageOrElseTheFallbackLanguageIsUsed()
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            Visitor.Localization.Init(LanguageId.None, LanguageId.None, LanguageId.English);
            Assert.Equal(LanguageId.Japanese, Visitor.Localization.CurrentLanguage);
            Assert.Equal("ウィンドウ", Visitor.Localization.GetLocalization("Windowed"));

            // Clears LocalizationManager's static state so this Init starts fresh instead of
            // keeping Japanese.
            ResetStatics(typeof(LocalizationManager));
            // With no table for the device language, Init takes its third argument, English.
            CultureInfo.CurrentUICulture = new CultureInfo("nl-NL"); // no Dutch table
            Visitor.Localization.Init(LanguageId.None, LanguageId.None, LanguageId.English);
            Assert.Equal(LanguageId.English, Visitor.Localization.CurrentLanguage);
            Assert.Equal("Do you want to quit the game?", Label<Text>("ConfrimExitGame").text);

            ResetStatics(typeof(LocalizationManager));
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN"); // reported as Simplified Chinese
            Visitor.Localization.Init(LanguageId.None, LanguageId.None, LanguageId.English);
            Assert.Equal(LanguageId.Chinese, Visitor.Localization.CurrentLanguage);
        }

        [Fact]
        public void VerifyFontGivesLabelsTheFontOfTheCurrentLanguage()
        {
            Visitor.Localization.Init(LanguageId.Chinese, LanguageId.None, LanguageId.English);
            Assert.Equal("Font_CN", Label<Text>("Windowed").font.name);

            Visitor.Localization.ChangeLanguage(LanguageId.German); // no font of its own
            Assert.Equal("Font_Default", Label<Text>("Windowed").font.name);

            Visitor.Localization.ChangeLanguage(LanguageId.English);
            var title = new GameObject("Title").AddComponent<TextMeshProUGUI>();
            var label = title.gameObject.AddComponent<LocalizationLabel>();
            // In English the Title type gives Font_Title SDF, bold and spacing 2. In Japanese it
            // gives Font_JA SDF with bold off.
            label.labelTextFontType = LabelTextFontType.Title;
            label.ChangeLocalization("Restart_Game");
            Assert.Equal("Font_Title SDF", title.font.name);
            Assert.True(title.isUsingBold);
            Assert.Equal(2, title.characterSpacing);
            Assert.Equal("Restart The Game", title.text);

            Visitor.Localization.ChangeLanguage(LanguageId.Japanese);
            // Called again after the language change so the title is rebuilt under Japanese.
            label.ChangeLocalization("Restart_Game");
            Assert.Equal("Font_JA SDF", title.font.name);
            Assert.False(title.isUsingBold);
            Assert.Equal("ゲームを再起動", title.text);
        }

        [Fact]
        public void CovertTextReplacesTagsWithTheirSettingsResults()
        {
            Visitor.Localization.Init(LanguageId.English, LanguageId.None, LanguageId.English);

            // red becomes color=red, title becomes size 48 bold, scientist becomes "Scientists";
            // tags it does not know, such as i, pass through unchanged.
            Assert.Equal("<color=red>Hi</color> <size=48><b>T</b></size> Scientists! <i>x</i>",
                Visitor.RichTag.CovertText("<red>Hi</red> <title>T</title> <scientist>! <i>x</i>"));
            // A value on the tag replaces its default colour.
            Assert.Equal("<color=#00FF00>Hi</color>", Visitor.RichTag.CovertText("<red=#00FF00>Hi</red>"));
            // Content inside scientist is replaced, so an empty pair still yields "Scientists".
            Assert.Equal("Scientists!", Visitor.RichTag.CovertText("<scientist></scientist>!"));

            var text = new GameObject("Rich").AddComponent<Text>();
            var label = text.gameObject.AddComponent<LocalizationLabel>();
            // Set before ChangeText so the tags are converted on this call.
            label.useRichTag = true;
            label.ChangeText("<red>A</red>");
            Assert.Equal("<color=red>A</color>", text.text);
        }

        class Reward : BaseKeyData
        {
            public string name;
            public int count;
            public List<string> tags;

            /// <summary>
            /// Values are read by position: 0 name, 1 count, 2 a braced child list split on ";".
            /// </summary>
            protected override void OnInit(string[] values)
            {
                name = GetString(0);
                count = GetInt(1);
                tags = ConfigUtil.Parser2List(GetString(2));
            }
        }

        [Fact]
        public void CsvCellsWithQuotesCommasNewlinesAndSubSyntaxParseAsConfigUtilExpects()
        {
            // The header starts with a BOM, the "!" line holds column types, and "#" columns and
            // rows are skipped.
            var csv = new CSV("rewards", "\uFEFFid,text,#note,rewards\r\n" +
                "!string,string,string,string\r\n" +
                "#comment,row,,\r\n" +
                "1,\"Hello, \"\"friend\"\"\",skip,\"sword#2#{fire;ice};shield#1#\"\r\n" +
                "2,\"two\nlines\",,potion$3\r\n");

            Assert.Equal(new[] { "1", "2" }, csv.Datas.Keys);
            // Doubled quotes inside a quoted cell become one quote, and the comma inside the
            // quotes stays in the value.
            Assert.Equal("Hello, \"friend\"", csv.GetValueByLineAndRow(1, "text"));
            Assert.Equal("two\nlines", csv.GetValueByLineAndRow("2", "text"));
            Assert.False(csv.GetLineText(1).ContainsKey("#note"));

            var rewards = ConfigUtil.ParserToKeyDatas<Reward>(csv.GetValueByLineAndRow(1, "rewards"));
            Assert.Equal(new[] { "sword", "shield" }, rewards.Select(r => r.name));
            Assert.Equal(new[] { 2, 1 }, rewards.Select(r => r.count));
            Assert.Equal(new[] { "fire", "ice" }, rewards[0].tags);
            Assert.Empty(rewards[1].tags);
            // "shield#1#" ends with an empty third value: ValueCount is 3 and tags is empty.
            Assert.Equal(3, rewards[1].ValueCount);

            // subValue mode splits on "$": "potion$3" gives potion and 3.
            var sub = ConfigUtil.ParserToKeyData<Reward>(csv.GetValueByLineAndRow(2, "rewards"), ConfigUtil.ParserType.subValue);
            Assert.Equal("potion", sub.name);
            Assert.Equal(3, sub.count);

            var line = new CSVLine();
            line.SetData(csv.GetLineText(2));
            // Get falls back to the default, 7, both for text that is not a number and for a
            // column the line lacks.
            Assert.Equal(7, line.Get("text", 7));
            Assert.Equal(7, line.Get("missing", 7));

            // Two quoted fields, a quote holding braces, and eleven braced child lists.
            Assert.Equal(new[] { "\"a#b\"", "x", "\"c\"" }, ConfigUtil.ParserValueList("\"a#b\"#x#\"c\""));
            Assert.Equal(new[] { "\"say {hi;yo}\"", "x" }, ConfigUtil.ParserValueList("\"say {hi;yo}\"#x"));
            // Builds "r0#0#{t0;u};...;r10#10#{t10;u}"; counts and first tags must stay in order
            // past the tenth entry.
            var eleven = ConfigUtil.ParserToKeyDatas<Reward>(string.Join(";", Enumerable.Range(0, 11).Select(i => $"r{i}#{i}#{{t{i};u}}")));
            Assert.Equal(Enumerable.Range(0, 11).Select(i => "t" + i), eleven.Select(r => r.tags[0]));
            Assert.Equal(Enumerable.Range(0, 11), eleven.Select(r => r.count));

            var culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as decimal mark, yet "1.5" must still read as 1.5. The finally
            // restores the culture even when the assert fails.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal(new Vector3(1.5f, 2.5f, 3f), ConfigUtil.Parser2Vector3("1.5#2.5#3")); }
            finally { CultureInfo.CurrentCulture = culture; }
        }
    }
}
