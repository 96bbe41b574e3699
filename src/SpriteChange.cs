using UnityEngine;
using UnityEngine.UI;

public class SpriteChange : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    private int id;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        InvokeRepeating(nameof(NextSprite), 0.0f, 0.2f);
    }

    void NextSprite()
    {
        id++;
        if (id >= sprites.Length)
        {
            id = 0;
        }
        spriteRenderer.sprite = sprites[id];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
