/*
 * Plays the scenes in the order of AllLevel and binds input. Restart reloads the active scene,
 * NextLevel advances and wraps around, and holding SpeedUp runs time at ten times normal speed
 * until it is released.
 */
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;


namespace GGJ
{
    public class LevelManager : Singleton<LevelManager>
    {
        public List<string> AllLevel;
        

        public InputConfig Input;

        void Start()
        {
            Input = new InputConfig();
            Input.Enable();
            Input.Main.Restart.performed += _ => Restart();
            Input.Main.NextLevel.performed += _ => NextLevel();

            Input.Main.SpeedUp.performed += _ => UnityEngine.Time.timeScale = 10;
            Input.Main.SpeedUp.canceled += _ => UnityEngine.Time.timeScale = 1;
            
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Input?.Disable();
        }

        public void NextLevel()
        {
            // FindIndex gives -1 when the active scene is not listed. With AllLevel [A, B, C], a
            // current C (index 2, the last) wraps to A. An unlisted scene becomes -1 + 1 = 0,
            // which is also A.
            int nextSceneIndex = AllLevel.FindIndex(s => s == SceneManager.GetActiveScene().name);
           
            if (nextSceneIndex == AllLevel.Count - 1)
            {
                nextSceneIndex = 0;
            }
            else
            {
                nextSceneIndex++;
            }
            
            SceneManager.LoadScene(AllLevel[nextSceneIndex]);
        }

        public void Restart()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
