/*
 * Holds the level's screen: the black screen image, the full-screen text and the dialogue box,
 * each text typed by its TypewriterByCharacter. BlackScreenImage tells whether the black screen is up.
 */
using Febucci.UI;
using UnityEngine.UI;

namespace GGJ
{
    public class UIManager : Singleton<UIManager>
    {
        public Image BlackScreen;
        public TypewriterByCharacter FullScreenText;
        public TypewriterByCharacter DialogText;

        public static bool BlackScreenImage => IsInitialized && inst.BlackScreen.gameObject.activeInHierarchy;
    }
}
