/*
 * Registers dictionary-backed providers and checks how I18nHelper resolves names. Providers are
 * asked newest first, arguments and nested names fill the placeholders, enum values map to
 * "Type.Member" keys, and an unknown key comes back as "#key#". It also checks that the language
 * name and the Is* flags follow the thread's current culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using PellaRa.LineGene;
using Xunit;

namespace Commons.Tests {
    public class I18nHelperTests {
        /// <summary>
        /// Returning null for a missing key lets the lookup go on to the next provider.
        /// </summary>
        class DictionaryProvider : Dictionary<string, string>, ILocalizedMessageProvider {
            public string GetMessage(string name) {
                string message;
                return TryGetValue(name, out message) ? message : null;
            }
        }

        [Fact]
        public void GetMessageAsksProvidersLastRegisteredFirst() {
            I18nHelper.RegistryLocalizedMessageProvider(new DictionaryProvider {
                { "Run.Saved", "Saved {0}" }, { "Run.Pair", "{0} of {1}" }, { "Run.Well", "well" },
                { "DayOfWeek.Monday", "Monday" }, { "Run.Shared", "first" } });
            // Both providers define "Run.Shared"; this later one must win, so the result is
            // "last".
            I18nHelper.RegistryLocalizedMessageProvider(new DictionaryProvider { { "Run.Shared", "last" } });

            // Without arguments the placeholder is left as it is.
            Assert.Equal("Saved {0}", I18nHelper.GetMessage("Run.Saved"));
            Assert.Equal("Saved a.txt", I18nHelper.GetMessage("Run.Saved", "a.txt"));
            // Arg fills {0} with 3 and ArgName fills {1} with the text of "Run.Well", giving "3 of
            // well".
            Assert.Equal("3 of well", I18nHelper.Msg("Run.Pair").Arg(3).ArgName("Run.Well").ToString());
            Assert.Equal("Monday", I18nHelper.GetEnumText(DayOfWeek.Monday));
            Assert.Equal("last", I18nHelper.GetMessage("Run.Shared"));
            Assert.Equal("#Run.Unknown#", I18nHelper.GetMessage("Run.Unknown"));
        }

        [Theory]
        [InlineData("en-US", "en")]
        [InlineData("zh-CN", "zh")]
        [InlineData("ja-JP", "ja")]
        [InlineData("", "en")]
        public void LanguageFollowsCulture(string culture, string lang) {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try {
                Assert.Equal(lang, I18nHelper.GetCurrentLangName());
                Assert.Equal(new[] { culture.StartsWith("en"), culture.StartsWith("zh"), culture.StartsWith("ja") },
                    new[] { I18nHelper.IsEnglish(), I18nHelper.IsChinese(), I18nHelper.IsJapanese() });
            } finally {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }
    }
}
