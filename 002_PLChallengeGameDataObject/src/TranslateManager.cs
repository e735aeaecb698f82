/*
 * Holds a one-language-to-Chinese lookup for strings and sprites, filled from inspector arrays
 * when the first instance wakes, and hands back either the Chinese entry or the original depending
 * on the selected language. Both lookup tables are static, so every instance shares them, and only
 * the first instance fills them. Sprites work in both directions: a forward map swaps to the
 * Chinese sprite, and a reverse scan over a snapshot of the keys recovers the normal sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TranslateManager : MonoBehaviour
{
    /// <summary>
    /// Inspector row pairing a source string with its Chinese text; a later row with the same
    /// normalText overwrites the earlier one through the indexer.
    /// </summary>
    [System.Serializable]
    public class TextDatabase
    {
        public string normalText;
        public string chineseText;

        public void AddTextToDictionary()
        {
            textDictionary[normalText] = chineseText;
        }
    }

    [System.Serializable]
    public class ImageDatabase
    {
        public Sprite normalImage;
        public Sprite chineseImage;

        public void AddSpriteToDictionary()
        {
            // Unlike text rows, a duplicate normalImage keeps the first pairing and later rows are
            // ignored.
            if (!imageDictionary.ContainsKey(normalImage))
            {
                imageDictionary.Add(normalImage, chineseImage);
            }
            else
            {
                return;
            }
        }
    }

    public enum Language
    {
        English, Chinese
    }

    /// <summary>
    /// Static and shared by every instance, so entries live for the whole run once the surviving
    /// instance has filled them.
    /// </summary>
    private static Dictionary<string, string> textDictionary = new Dictionary<string, string>();
    private static Dictionary<Sprite, Sprite> imageDictionary = new Dictionary<Sprite, Sprite>();

    public static TranslateManager Instance { get; private set; }

    Language selectedLanguage;

    public TextDatabase[] textDatabaseList;
    public ImageDatabase[] imageDatabaseList;

    /// <summary>
    /// Snapshot of the sprite keys taken in Awake, used by ChangeImage for reverse lookups; sprites
    /// added to the map later are not in it.
    /// </summary>
    List<Sprite> DictionarySprite;

    private void Awake()
    {
        // A second instance destroys itself before touching the shared dictionaries, so only the
        // first instance's arrays are loaded.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        for (int i = 0; i < textDatabaseList.Length; i++)
        {
            textDatabaseList[i].AddTextToDictionary();
        }

        for (int i = 0; i < imageDatabaseList.Length; i++)
        {
            imageDatabaseList[i].AddSpriteToDictionary();
        }

        DictionarySprite = new List<Sprite>(imageDictionary.Keys);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetSelectedLanguage(Language _language)
    {
        selectedLanguage = _language;
    }

    public Language GetSelectedLanguage()
    {
        return selectedLanguage;
    }

    /// <summary>
    /// Maps the selected language to an index: Chinese gives 1, English or any other value gives 0.
    /// </summary>
    public int SelectLanguage()
    {
        int index = 0;

        switch (selectedLanguage)
        {
            case Language.Chinese:
                index = 1;
                break;
            default:
                index = 0;
                break;
        }

        return index;
    }

    public string TranslateText(string _text)
    {
        return ChangeText(_text);
    }

    public Sprite TranslateImage(Sprite _sprite)
    {
        return ChangeImage(_sprite);
    }

    public void TranslateCustomButton(Button button)
    {
        // A fresh SpriteState starts with every sprite slot empty, so after this call only the
        // pressed sprite is set and the other states are left at their defaults.
        SpriteState spState = new SpriteState();

        spState.pressedSprite = TranslateImage(button.spriteState.pressedSprite);

        button.image.sprite = TranslateImage(button.image.sprite);

        button.spriteState = spState;

    }

    string ChangeText(string _text)
    {
        // Text falls back to the input unchanged when no entry exists or the language is not
        // Chinese.
        if (textDictionary.ContainsKey(_text) && selectedLanguage == Language.Chinese)
        {
            return textDictionary[_text];
        }
        else
        {
            return _text;
        }
    }

    Sprite ChangeImage(Sprite _sprite)
    {
        // In Chinese mode, an unmapped sprite falls through to the final return unchanged.
        if (selectedLanguage == Language.Chinese)
        {
            if(imageDictionary.ContainsKey(_sprite))
                return imageDictionary[_sprite];
        }
        else
        {
            // Reverse lookup: returns the first normal sprite whose Chinese value equals the given
            // sprite, so a Chinese sprite shown earlier can be switched back to English.
            foreach (var item in DictionarySprite)
            {
                if (imageDictionary[item] == _sprite)
                {
                    return item;
                }
            }
        }

        return _sprite;
    }
}
