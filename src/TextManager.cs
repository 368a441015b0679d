/*
 * Looks up localized strings by id in a table loaded from XML and writes them into TextMeshes,
 * with optional word wrapping and shrinking to fit the mesh's collider. The table and the current
 * language are static, so every instance shares them. ReadXML must run before any lookup, and
 * WaitAndInitialize or SetCurrentLanguage picks the language column. Each formatting method calls
 * GetText, then wraps by measuring the renderer bounds after adding each word, or each character
 * for ZH, and reduces characterSize until the text fits the collider.
 */
using System;
using UnityEngine;


public class TextManager : IMultilanguage
{
    /// <summary>
    /// Shared by all instances and read by every lookup; it holds the enum's default value until
    /// SetCurrentLanguage runs.
    /// </summary>
    public static SuportedLanguages currentLanguage;
    /// <summary>
    /// Filled by ReadXML; the lookup methods throw while it is still unset.
    /// </summary>
    private static LanguageXMLManager languages;

    /// <summary>
    /// Per-language multiplier on characterSize, indexed by the enum's integer value; with every
    /// entry 1 the size is unchanged, and a language value of 14 or more would be out of range.
    /// </summary>
    private static float[] languageSizeAdjustment = {1,1,1,1,1,1,1,1,1,1,1,1,1,1};

    /// <summary>
    /// When the saved language is still UNDIFINED, the device language is detected, written to
    /// lang, applied, and the game status is saved; otherwise the saved value is applied as is.
    /// </summary>
    public void WaitAndInitialize()
    {
        GameStatus gameStatus = GameManager.Instance.GetGameStatus();
        SavedProperties tmpSavedProperties = gameStatus.savedProperties;

        if(tmpSavedProperties.lang == SuportedLanguages.UNDIFINED)
        {
            tmpSavedProperties.lang = LanguageDetection.GetDeviceLanguage();

            SetCurrentLanguage(tmpSavedProperties.lang);
            gameStatus.SaveGameStatus();
        }
        else
        {
            SetCurrentLanguage(tmpSavedProperties.lang);
        }
    }

    /// <summary>
    /// Replaces the shared table for all instances.
    /// </summary>
    public void ReadXML(string xmlName = "GameTextXML")
    {
        languages = LanguageXMLManager.Load(xmlName);

        CheckXML();
    }

    /// <summary>
    /// Matches by enum name, so a value whose name is not one of the enum's names is ignored and
    /// currentLanguage keeps its previous value; the local array hides the static table here.
    /// </summary>
    public void SetCurrentLanguage(SuportedLanguages currentLang)
    {
        Array languages = System.Enum.GetValues(typeof(SuportedLanguages));

        foreach (SuportedLanguages tempLanguage in languages)
        {
            if (tempLanguage.ToString() == currentLang.ToString())
            {
                currentLanguage = tempLanguage;
                break;
            }
        }
    }

    private static void CheckXML()
    {
    }

    /// <summary>
    /// Scans SavedItems in order, uses the first item whose StringID equals stringId, and takes the
    /// column for currentLanguage.
    /// </summary>
    public string GetText(string stringId)
    {
        if (languages)
        {
            for (int i = 0; i < languages.SavedItems.Count; i++)
            {
                if (languages.SavedItems[i].StringID == stringId)
                {
                    string text = string.Empty;

                    // Eight languages have columns here; for any other value, such as UNDIFINED,
                    // text stays string.Empty and that empty string is returned.
                    if (currentLanguage == SuportedLanguages.AR)
                    {
                        text = languages.SavedItems[i].AR;
                    }
                    if (currentLanguage == SuportedLanguages.DE)
                    {
                        text = languages.SavedItems[i].DE;
                    }
                    if (currentLanguage == SuportedLanguages.EN)
                    {
                        text = languages.SavedItems[i].EN;
                    }
                    if (currentLanguage == SuportedLanguages.ES)
                    {
                        text = languages.SavedItems[i].ES;
                    }
                    if (currentLanguage == SuportedLanguages.FR)
                    {
                        text = languages.SavedItems[i].FR;
                    }
                    if (currentLanguage == SuportedLanguages.IT)
                    {
                        text = languages.SavedItems[i].IT;
                    }
                    if (currentLanguage == SuportedLanguages.RU)
                    {
                        text = languages.SavedItems[i].RU;
                    }
                    if (currentLanguage == SuportedLanguages.ZH)
                    {
                        text = languages.SavedItems[i].ZH;
                    }

                    // Only a null column on a found id throws; an empty translation is returned.
                    if(text != null)
                    {
                        return text;
                    }
                    else
                    {
                        throw new NullReferenceException(stringId + " does not have a valid translation in " + currentLanguage);
                    }
                }
            }
            // Reached after a full scan with no matching id.
            throw new NullReferenceException(stringId + " was not found in xml");
        }
        else
        {
            throw new NullReferenceException("Languages cannot be null -> try calling ReadXML() first");
        }
    }

    /// <summary>
    /// The scan here only selects the exception; the text comes from GetText, which searches again,
    /// and is set on mesh with no wrapping or font change.
    /// </summary>
    public void GetTextWithoutFormating(string stringId, TextMesh mesh)
    {
        if (languages)
        {
            for (int i = 0; i < languages.SavedItems.Count; i++)
            {
                if (languages.SavedItems[i].StringID == stringId)
                {
                    string text = GetText(stringId.ToString());

                    if (text != null)
                    {
                        mesh.text = text;
                        return;
                    }
                    else
                    {
                        throw new NullReferenceException(stringId + " does not have a valid translation in " + currentLanguage);
                    }
                }
            }
            throw new NullReferenceException(stringId + " was not found in xml");
        }
        else
        {
            throw new NullReferenceException("Languages cannot be null -> try calling ReadXML() first");
        }
    }

    /// <summary>
    /// Greedy word wrap at a world width: the words split on single spaces are added to lineText
    /// one at a time and measured on the mesh, and a word that makes the line too wide starts a new
    /// line. Example: width 10, words 4 wide with their space, 'aa bb cc' measures 4, 8, then 12,
    /// giving 'aa bb \ncc '.
    /// </summary>
    public void GetTextToMatchWidth(string stringId, TextMesh mesh, float width)
    {
        string text = string.Empty;
        string lineText = string.Empty;
        string allText = GetText(stringId);
        string[] words = allText.Split(' ');

        for (int i = 0; i < words.Length; i++)
        {
            lineText += words[i] + " ";
            mesh.text = lineText;

            //getting accurate bounds
            Vector3 rotationCheck = mesh.transform.eulerAngles;
            // Rotation is zeroed so the world axis-aligned bounds equal the text's own width, then
            // restored.
            mesh.transform.eulerAngles = new Vector3(0, 0, 0);
            float mesh_width = mesh.renderer.bounds.size.x;
            mesh.transform.eulerAngles = rotationCheck;

            // A word wider than width still sits alone on its line; if it is the first word, the
            // result begins with a line break.
            if (mesh_width > width)
            {
                lineText = words[i] + " ";
                text = text + "\n" + words[i] + " ";
            }
            else
            {
                text = text + words[i] + " ";
            }
        }

        mesh.text = text;
    }

    /// <summary>
    /// Wraps at the collider's width and shrinks characterSize by .01 per pass until the bounds fit
    /// the collider in width and height, re-wrapping after each shrink; the shrink itself happens
    /// inside IsTextInsideMesh.
    /// </summary>
    public void GetTextToMatchCollider(string stringId, TextMesh mesh)
    {
        string text = string.Empty;
        string lineText = string.Empty;
        string allText = GetText(stringId);
        string[] words = allText.Split(' ');
        int breaker = 0;

        // Unwrapped text is measured first, so text that already fits stays on one line at its
        // current size.
        mesh.text = allText;

        // The check runs before the counter test, so IsTextInsideMesh can run 101 times and reduce
        // characterSize by up to 1.01 in total.
        while(!IsTextInsideMesh(mesh) && (breaker < 100))
        {
            breaker++;

            Debug.Log(breaker);
            // ZH wraps per character with nothing added between them; other languages wrap per
            // word.
            if(currentLanguage == SuportedLanguages.ZH)
            {
                //prepare mesh
                text = string.Empty;
                lineText = string.Empty;

                for (int i = 0; i < allText.Length; i++)
                {
                    lineText += allText[i];
                    mesh.text = lineText;

                    //getting accurate bounds
                    Vector3 rotationCheck = mesh.transform.eulerAngles;
                    mesh.transform.eulerAngles = new Vector3(0, 0, 0);
                    float mesh_width = mesh.renderer.bounds.size.x;
                    mesh.transform.eulerAngles = rotationCheck;

                    // The limit is the collider's bounds width.
                    if (mesh_width > mesh.gameObject.collider.bounds.size.x)
                    {
                        lineText = allText[i] + string.Empty;
                        text = text + "\n" + allText[i];
                    }
                    else
                    {
                        text = text + allText[i] + string.Empty;
                    }
                }


                mesh.text = text;
            }
            else
            {
                //prepare mesh
                lineText = string.Empty;
                text = string.Empty;

                for (int i = 0; i < words.Length; i++)
                {
                    lineText += words[i] + " ";
                    mesh.text = lineText;

                    //getting accurate bounds
                    Vector3 rotationCheck = mesh.transform.eulerAngles;
                    mesh.transform.eulerAngles = new Vector3(0, 0, 0);
                    float mesh_width = mesh.renderer.bounds.size.x;
                    mesh.transform.eulerAngles = rotationCheck;

                    if (mesh_width > mesh.gameObject.collider.bounds.size.x)
                    {
                        lineText = words[i] + " ";
                        text = text + "\n" + words[i] + " ";
                    }
                    else
                    {
                        text = text + words[i] + " ";
                    }
                }

                mesh.text = text;
            }
        }
    }

    /// <summary>
    /// Gets the text from language file, sets font, size and line breaks on the mesh and shrinks it to fit its collider
    /// </summary>
    /// <param name="stringId">String identifier.</param>
    /// <param name="mesh">textMesh.</param>
    /// <param name="fontFamily">Font family.</param>
    /// <param name="sizeOfText">Size of text.</param>
    /// <param name="width">Width.</param>
    public void GetTextWithFormatedMesh(string stringId, TextMesh mesh, Font[] fontFamily, float sizeOfText = -1, float width = 0, bool defaultMaterial = true)
    {
        // fontFamily[0] serves EN and fontFamily[1] every other language, so non-EN text needs two
        // entries; the font's material replaces the renderer's only when defaultMaterial is true.
        if (currentLanguage == SuportedLanguages.EN)
        {
            mesh.font = fontFamily[0];

            if (defaultMaterial)
            {
                mesh.gameObject.renderer.material = fontFamily[0].material;
            }
        }
        else
        {
            mesh.font = fontFamily[1];

            if (defaultMaterial)
            {
                mesh.gameObject.renderer.material = fontFamily[1].material;
            }
        }

        // -1 keeps the mesh's current characterSize; any other value replaces it, and then the
        // per-language multiplier applies.
        if (sizeOfText == -1)
        {
            mesh.characterSize = mesh.characterSize * languageSizeAdjustment[(int)currentLanguage];
        }
        else
        {
            mesh.characterSize = sizeOfText * languageSizeAdjustment[(int)currentLanguage];
        }

        // A width of 0 sets the raw text; otherwise the same greedy wrap as GetTextToMatchWidth
        // runs, per character for ZH.
        if (width != 0)
        {
            if (currentLanguage == SuportedLanguages.ZH)
            {
                string text = string.Empty;
                string lineText = string.Empty;

                string allText = GetText(stringId);

                for (int i = 0; i < allText.Length; i++)
                {
                    lineText += allText[i];
                    mesh.text = lineText;

                    //getting accurate bounds
                    Vector3 rotationCheck = mesh.transform.eulerAngles;
                    mesh.transform.eulerAngles = new Vector3(0, 0, 0);
                    float mesh_width = mesh.renderer.bounds.size.x;
                    mesh.transform.eulerAngles = rotationCheck;

                    if (mesh_width > width)
                    {
                        lineText = allText[i] + string.Empty;
                        text = text + "\n" + allText[i];
                    }
                    else
                    {
                        text = text + allText[i] + string.Empty;
                    }
                }

                mesh.text = text;
            }
            else
            {
                string text = string.Empty;
                string lineText = string.Empty;

                string allText = GetText(stringId);
                string[] words = allText.Split(' ');

                for (int i = 0; i < words.Length; i++)
                {
                    lineText += words[i] + " ";
                    mesh.text = lineText;

                    //getting accurate bounds
                    Vector3 rotationCheck = mesh.transform.eulerAngles;
                    mesh.transform.eulerAngles = new Vector3(0, 0, 0);
                    float mesh_width = mesh.renderer.bounds.size.x;
                    mesh.transform.eulerAngles = rotationCheck;

                    if (mesh_width > width)
                    {
                        lineText = words[i] + " ";
                        text = text + "\n" + words[i] + " ";
                    }
                    else
                    {
                        text = text + words[i] + " ";
                    }
                }
                mesh.text = text;
            }
        }
        else
        {
            mesh.text = GetText(stringId);
        }

        //fit text in collider
        if (mesh.gameObject.collider)
        {
            // Stops at the smallest step above zero when the text cannot fit at any size.
            while (mesh.characterSize > .001f && mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
            {
                // Only width is compared, in steps of .001; from characterSize .1, at most about
                // 99 steps are taken.
                mesh.characterSize -= .001f;
            }
        }
    }

    /// <summary>
    /// Returns whether the bounds fit the collider and, when they do not, reduces characterSize by
    /// .01. Width is checked first, so one call shrinks once even when both axes overflow. With no
    /// collider it returns true and changes nothing.
    /// </summary>
    private bool IsTextInsideMesh(TextMesh mesh)
    {
        if (mesh.gameObject.collider)
        {
            if (mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
            {
                mesh.characterSize -= .01f;
                return false;
            }
            else if (mesh.renderer.bounds.size.y > mesh.gameObject.collider.bounds.size.y)
            {
                mesh.characterSize -= .01f;
                return false;
            }

            return true;
        }

        return true;
    }

    /// <summary>
    /// just like GetTextWithFormatedMesh but with a single font whose material is always applied
    /// </summary>
    /// <param name="stringId">String identifier.</param>
    /// <param name="mesh">textMesh.</param>
    /// <param name="fontFamily">Font used for every language.</param>
    /// <param name="sizeOfText">Size of text.</param>
    /// <param name="width">Width.</param>
    public void GetTextWithFormatedMeshLanguageChecker(string stringId, TextMesh mesh, Font fontFamily, float sizeOfText = -1, float width = 0)
    {
        // Both branches assign the same font and material, so the language affects only the size
        // multiplier and the wrapping mode.
        if (currentLanguage == SuportedLanguages.EN)
        {
            mesh.font = fontFamily;
            mesh.gameObject.renderer.material = fontFamily.material;
        }
        else
        {
            mesh.font = fontFamily;
            mesh.gameObject.renderer.material = fontFamily.material;
        }

        // -1 keeps the current size; other values replace it before the multiplier.
        if (sizeOfText == -1)
        {
            mesh.characterSize = mesh.characterSize * languageSizeAdjustment[(int)currentLanguage];
        }
        else
        {
            mesh.characterSize = sizeOfText * languageSizeAdjustment[(int)currentLanguage];
        }

        // A width of 0 skips wrapping; ZH wraps per character, other languages per word.
        if (width != 0)
        {
            if (currentLanguage == SuportedLanguages.ZH)
            {
                string text = string.Empty;
                string lineText = string.Empty;

                string allText = GetText(stringId);

                for (int i = 0; i < allText.Length; i++)
                {
                    lineText += allText[i];
                    mesh.text = lineText;

                    //getting accurate bounds
                    Vector3 rotationCheck = mesh.transform.eulerAngles;
                    mesh.transform.eulerAngles = new Vector3(0, 0, 0);
                    float mesh_width = mesh.renderer.bounds.size.x;
                    mesh.transform.eulerAngles = rotationCheck;

                    if (mesh_width > width)
                    {
                        lineText = allText[i] + string.Empty;
                        text = text + "\n" + allText[i];
                    }
                    else
                    {
                        text = text + allText[i] + string.Empty;
                    }
                }

                mesh.text = text;
            }
            else
            {
                string text = string.Empty;
                string lineText = string.Empty;

                string allText = GetText(stringId);
                string[] words = allText.Split(' ');

                for (int i = 0; i < words.Length; i++)
                {
                    lineText += words[i] + " ";

                    mesh.text = lineText;

                    //getting accurate bounds
                    Vector3 rotationCheck = mesh.transform.eulerAngles;
                    mesh.transform.eulerAngles = new Vector3(0, 0, 0);
                    float mesh_width = mesh.renderer.bounds.size.x;
                    mesh.transform.eulerAngles = rotationCheck;

                    if (mesh_width > width)
                    {
                        lineText = words[i] + " ";
                        text = text + "\n" + words[i] + " ";
                    }
                    else
                    {
                        text = text + words[i] + " ";
                    }
                }
                mesh.text = text;
            }
        }
        else
        {
            mesh.text = GetText(stringId);
        }

        //fit text in collider
        if (mesh.gameObject.collider)
        {
            // Stops at the smallest step above zero when the text cannot fit at any size.
            while (mesh.characterSize > .001f && mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
            {
                // Shrinks while the text is wider than the collider; height is not checked.
                mesh.characterSize -= .001f;
            }
        }
    }

}
