using System;
using UnityEngine;
using Xunit;

public class TextTests : EngineTest
{
    static readonly SuportedLanguages[] languages =
    {
        SuportedLanguages.AR, SuportedLanguages.DE, SuportedLanguages.EN, SuportedLanguages.ES,
        SuportedLanguages.FR, SuportedLanguages.IT, SuportedLanguages.RU, SuportedLanguages.ZH
    };

    [Fact]
    public void EveryTextAnswersInEachLanguage()
    {
        TextManager texts = new TextManager();
        texts.ReadXML("GameTextXML");
        LanguageXMLManager table = LanguageXMLManager.Load("GameTextXML");
        Assert.Contains(table.SavedItems, item => item.StringID == "freeAction5");

        foreach (SuportedLanguages language in languages)
        {
            texts.SetCurrentLanguage(language);
            foreach (LanguageXMLItem item in table.SavedItems)
                Assert.False(string.IsNullOrEmpty(texts.GetText(item.StringID)), item.StringID + " in " + language);
        }
        texts.SetCurrentLanguage(SuportedLanguages.FR);
        Assert.Equal("Oui", texts.GetText("yes"));
    }

    [Fact]
    public void UnknownIdsMissingTranslationsAndAMissingTableThrow()
    {
        EngineHost.RegisterResource("PartialTexts", new TextAsset(
            "<Texts><Item><StringID>ok</StringID><EN>OK</EN></Item></Texts>"));
        TextManager texts = new TextManager();
        texts.ReadXML("PartialTexts");
        texts.SetCurrentLanguage(SuportedLanguages.EN);
        Assert.Equal("OK", texts.GetText("ok"));

        Assert.Throws<NullReferenceException>(() => texts.GetText("play"));
        texts.SetCurrentLanguage(SuportedLanguages.DE);
        Assert.Throws<NullReferenceException>(() => texts.GetText("ok"));

        texts.ReadXML("NoSuchTable");
        Assert.Throws<NullReferenceException>(() => texts.GetText("ok"));
    }
}
