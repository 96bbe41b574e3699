using UnityEngine;
using UnityEngine.UI;

public class ImageChange : MonoBehaviour
{
    private Image image;
    public Sprite[] sprites;
    private int id;
    // Start is called before the first frame update
    void Start()
    {
        id = 0;
        image = GetComponent<Image>();
        InvokeRepeating(nameof(NextSprite), 0.0f, 0.2f);
    }

    void NextSprite()
    {
        id++;
        if (id >= sprites.Length)
        {
            id = 0;
        }
        image.sprite = sprites[id];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
