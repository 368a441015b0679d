/*
 * Checks text lookup against loaded tables: every id answers in each of eight languages, while
 * unknown ids, absent translations and an unloaded table make GetText throw
 * NullReferenceException. The mesh-fitting calls must also finish, leaving a character size that
 * is tiny but above zero. Each test builds its own TextManager and calls ReadXML with a resource
 * name, then SetCurrentLanguage, before any GetText, because lookups depend on both.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class TextTests : EngineTest
{
    /// <summary>
    /// The eight languages the first test walks; every id in the table must have non-empty text in
    /// each one.
    /// </summary>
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
        // Finding a known id proves the table loaded, so the loop below cannot pass by iterating
        // over an empty list.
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
        // The table holds one item, "ok", with only an EN entry, so "play" is unknown and DE has
        // no translation for "ok".
        EngineHost.RegisterResource("PartialTexts", new TextAsset(
            "<Texts><Item><StringID>ok</StringID><EN>OK</EN></Item></Texts>"));
        TextManager texts = new TextManager();
        texts.ReadXML("PartialTexts");
        texts.SetCurrentLanguage(SuportedLanguages.EN);
        Assert.Equal("OK", texts.GetText("ok"));

        Assert.Throws<NullReferenceException>(() => texts.GetText("play"));
        texts.SetCurrentLanguage(SuportedLanguages.DE);
        Assert.Throws<NullReferenceException>(() => texts.GetText("ok"));

        // After reading a table name that has no resource, even "ok", which answered before, now
        // throws.
        texts.ReadXML("NoSuchTable");
        Assert.Throws<NullReferenceException>(() => texts.GetText("ok"));
    }

    [Fact]
    public void AMeshWiderThanItsColliderAtAnySizeStopsShrinkingAboveZero()
    {
        TextManager texts = new TextManager();
        texts.ReadXML("GameTextXML");
        texts.SetCurrentLanguage(SuportedLanguages.EN);
        Font font = new Font();
        GameObject label = new GameObject("Label");
        TextMesh mesh = label.AddComponent<TextMesh>();
        // Nothing here measures the text, so the mesh stays wider than its collider at any size.
        label.AddComponent<MeshRenderer>().localSize = new Vector3(4f, 1f, 1f);
        label.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);

        // Running the call on a task with a 10-second wait turns shrinking that never stops into a
        // failed assertion instead of a hung test run.
        Assert.True(Task.Run(() => texts.GetTextWithFormatedMesh("yes", mesh, new[] { font, font }, 1f)).Wait(10000));
        // The size is driven down to at most 0.001 but stays at or above float.Epsilon, so it
        // never reaches zero.
        Assert.InRange(mesh.characterSize, float.Epsilon, 0.001f);
        Assert.Equal("Yes", mesh.text);
        Assert.True(Task.Run(() => texts.GetTextWithFormatedMeshLanguageChecker("yes", mesh, font, 1f)).Wait(10000));
        Assert.InRange(mesh.characterSize, float.Epsilon, 0.001f);
    }
}
