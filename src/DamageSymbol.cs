/*
 * Shows one floating damage number or word above a target, built from atlas sprites or, for plain
 * damage, from a UILabel. Play attaches the object to the target, picks the symbols for the type
 * and starts a short upward NGUI position tween. Update then counts calls and calls Stop, which
 * hides the object, removes it from the owning list and returns it to the DamageSymbolManager
 * pool. The per-type tables are static, built on the first Play and dropped by Clear, so all
 * instances share them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageSymbol : MonoBehaviour
{
    //--------------------------sprite---------------------
    private static UnitySpriteAtlas sSprtieAtlas;
    /// <summary>
    /// Nulls the shared per-type tables; the next Play sees sSpriteAniClips as null and builds them
    /// again.
    /// </summary>
    public static void Clear()
    {
        sSprtieAtlas = null;
        sSpriteAniClips = null;
        sSpriteDepth = null;
        sSpriteColors = null;
        sSpriteFadeCurve = null;
    }
    //---------------------------aniclip-------------------
    private static AnimationClip[] sSpriteAniClips;

    //---------------------------depth---------------------
    private static int[] sSpriteDepth;

    //---------------------------color---------------------
    private static Color[] sSpriteColors;

    //---------------------------AnimationCurve Of Fade---------------
    private static AnimationCurve[] sSpriteFadeCurve;

    //---------------------------scale----------------------
    private static float sScale;

    private Vector3 mPosition;
    private AnimationState mAniState;

    private List<DamageSymbol> mDamageSymbols;
    private List<SpriteRenderer> mSprites = new List<SpriteRenderer>();

    public float speed
    {
        get { return mAniState.speed; }
        set { mAniState.speed = value; }
    }

    public void Play(Transform target, DamageInfo.DamageType damageType, int damage,
        List<DamageSymbol> damageSymbols)
    {
        // Builds the tables once, on the first Play after start or after Clear; each table is
        // indexed by the damage type's integer value.
        if (sSpriteAniClips == null)
        {
            sSpriteAniClips = new AnimationClip[(int)DamageInfo.DamageType.Cretic + 1];

            sSpriteAniClips[(int)DamageInfo.DamageType.Damage] = null;
            sSpriteAniClips[(int)DamageInfo.DamageType.Cretic] = null;
            sSpriteAniClips[(int)DamageInfo.DamageType.Dodeg] = null;
            sSpriteAniClips[(int)DamageInfo.DamageType.Heal] = null;

            sSpriteDepth = new int[(int)DamageInfo.DamageType.Cretic + 1];
            sSpriteDepth[(int)DamageInfo.DamageType.Damage] = 1;
            sSpriteDepth[(int)DamageInfo.DamageType.Cretic] = 1;
            sSpriteDepth[(int)DamageInfo.DamageType.Dodeg] = 1;
            sSpriteDepth[(int)DamageInfo.DamageType.Heal] = 1;

            sSpriteColors = new Color[(int)DamageInfo.DamageType.Cretic + 1];
            sSpriteColors[(int)DamageInfo.DamageType.Damage] = Color.white;
            sSpriteColors[(int)DamageInfo.DamageType.Cretic] = Color.white;
            sSpriteColors[(int)DamageInfo.DamageType.Dodeg] = Color.white;
            sSpriteColors[(int)DamageInfo.DamageType.Heal] = Color.white;

            sSpriteFadeCurve = new AnimationCurve[(int)DamageInfo.DamageType.Cretic + 1];
            sSpriteFadeCurve[(int)DamageInfo.DamageType.Damage] = null;
            sSpriteFadeCurve[(int)DamageInfo.DamageType.Cretic] = null;
            sSpriteFadeCurve[(int)DamageInfo.DamageType.Dodeg] = null;
            sSpriteFadeCurve[(int)DamageInfo.DamageType.Heal] = null;

            sScale = 1.0f;
            transform.localScale *= sScale;
        }


        gameObject.SetActive(true);

        mDamageSymbols = damageSymbols;
        // Reparents the symbol under the target and resets it to the target's origin with a 3.5
        // scale on every play, because a pooled object keeps the transform of its last use.
        transform.parent = target;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one * 3.5f;
        CreateSprite(damageType, damage);

        // Tweens over 0.3 seconds from 10 to 60 units above the current position; setting from
        // after Begin overrides the start point that Begin took.
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.3f, transform.position + 
            Vector3.up * 60);
        tween.from = transform.position + Vector3.up * 10;

        Update();
    }



    /// <summary>
    ///创建伤害数字
    /// </summary>
    /// <param name="damageType">Damage Type.</param>
    /// <param name="damage">Damage.</param>
    private void CreateSprite(DamageInfo.DamageType damageType, int damage)
    {
        int dt = (int)damageType;

        SymbolInfo[] infos = null;
        string str = damage.ToString();
        // A pooled symbol may last have played another type, so the sprites and the label text of
        // that play are cleared first.
        for (int sindex = 0, smax = mSprites.Count; sindex < smax; ++sindex)
        {
            mSprites[sindex].enabled = false;
        }
        UILabel oldLabel = GetComponent<UILabel>();
        if (oldLabel != null)
        {
            oldLabel.text = string.Empty;
        }
        switch (damageType)
        {
            case DamageInfo.DamageType.Damage:
                Utility.RegisterScript<UILabel>(gameObject).text = string.Empty + damage;
                break;
            case DamageInfo.DamageType.Cretic:
                // Each digit becomes one sprite named prefix plus digit, so 152 gives
                // HERO_crtical_1, HERO_crtical_5 and HERO_crtical_2. A negative amount also yields
                // a sprite for the minus sign.
                infos = new SymbolInfo[str.Length];
                for (int cindex = 0; cindex < str.Length; ++cindex)
                {
                    infos[cindex] = new SymbolInfo(SymbolType.Numeral,
                        "HERO_crtical_", str[cindex].ToString(), 0.04f, 1);
                }
                Draw(infos);
                break;
            case DamageInfo.DamageType.Dodeg:
                // Dodge shows a single MISS sprite at scale 4 and sorting order 2.
                infos = new SymbolInfo[1] { new SymbolInfo(SymbolType.Character, string.Empty, "MISS", 4, 2) };
                Draw(infos);
                break;
            case DamageInfo.DamageType.Heal:
                // One extra slot holds the plus sign ahead of the digits, so 40 gives three
                // sprites: heal_+ followed by the two digit sprites.
                infos = new SymbolInfo[str.Length + 1];
                infos[0] = new SymbolInfo(SymbolType.Character, string.Empty, "heal_+", 0.04f, 2);
                for (int cindex = 0; cindex < str.Length; ++cindex)
                {
                    infos[cindex + 1] = new SymbolInfo(SymbolType.Numeral, "HERO_crtical_",
                        str[cindex].ToString(), 0.04f, 2);
                }
                Draw(infos);
                break;
        }

        mFadeCurve = sSpriteFadeCurve[dt];
    }

    float progress = 0;
    AnimationCurve mFadeCurve;
    void Update()
    {
        // Lifetime is counted in calls, not seconds. At 0.01 per call, progress reaches 1 after
        // 100 calls, about 1.7 seconds at 60 frames a second, and then Stop runs.
        progress += 0.01f;
        float t = progress;
        if (t > 1.0f)
        {
            t = 1.0f;
        }

        for (int sindex = 0, smax = mSprites.Count; sindex < smax; ++sindex)
        {
            Color color = mSprites[sindex].color;
            color.a = 1f;
            mSprites[sindex].color = color;
        }

        if (t >= 1.0f)
        {
            Stop();
        }
    }
    void LateUpdate()
    {
    }

    /// <summary>
    /// Resets the count for the next use, hides the symbol, and removes it from the owning unit's
    /// list so the manager no longer counts it as showing. It then pushes the symbol back into the
    /// pool.
    /// </summary>
    public void Stop()
    {
        progress = 0.0f;
        gameObject.SetActive(false);
        mDamageSymbols.Remove(this);
        DamageSymbolManager.instance.ReturnPool(this);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    //由 sprite 绘制 logo
    private void Draw(params SymbolInfo[] infos)
    {
        // Clears mSprites so it ends up holding only this draw's renderers, which the next
        // CreateSprite hides and Update sets opaque.
        mSprites.Clear();

        progress = 0.0f;

        Transform trans = transform;

        // Child renderers from earlier plays are reused first. A symbol with none yet gets a new
        // Sprite child, which is given the DamageSymbol shader when Shader.Find locates it.
        List<SpriteRenderer> sprites = new List<SpriteRenderer>(
            gameObject.GetComponentsInChildren<SpriteRenderer>());

        if (sprites.Count == 0)
        {
            GameObject go = new GameObject("Sprite");
            go.transform.parent = transform;
            go.layer = gameObject.layer;
            SpriteRenderer r = go.AddComponent<SpriteRenderer>();
            if (r.sharedMaterial.shader.name != "bravetra/Effect/DamageSymbol")
            {
                Shader si = Shader.Find("bravetra/Effect/DamageSymbol");
                if (si)
                {
                    r.sharedMaterial.shader = si;
                }
            }
            sprites.Add(r);
            r.color = Color.white;
        }

        SpriteRenderer template = sprites[0];
        List<SpriteRenderer> infoRenderers = new List<SpriteRenderer>();
        float width = 0.0f;
        for (int iindex = 0; iindex < infos.Length; ++iindex)
        {
            SymbolInfo info = infos[iindex];
            SpriteRenderer spriteRender = null;
            if (sprites.Count > 0)
            {
                // Renderers are taken from the end of the list. Once the list runs out, the first
                // renderer found is cloned, so a five-digit number on a symbol with three children
                // adds two clones.
                spriteRender = sprites[sprites.Count - 1];
                sprites.RemoveAt(sprites.Count - 1);
            }
            else
            {
                spriteRender = Utility.Clone(template.gameObject).GetComponent<SpriteRenderer>();
            }

            spriteRender.enabled = true;
            mSprites.Add(spriteRender);

            spriteRender.sprite = sSprtieAtlas.Find(infos[iindex].GetSpriteName());
            spriteRender.sortingOrder = info.depth;
            // A name missing from the atlas is logged with its parts and counts as zero width, so
            // the remaining sprites close up around it.
            if (spriteRender.sprite == null)
            {
				Debug.LogError(infos[iindex].type+" "+
					               infos[iindex].preName+" "+
					               infos[iindex].name+" "+
					               infos[iindex].GetSpriteName());
            }

            // Sprite scale is half the symbol's size value, so a digit at 0.04 is scaled 0.02;
            // width sums the scaled pixel widths of the sprite rects.
            float scale = 0.5f * info.scale;
            spriteRender.transform.localScale = new Vector3(scale, scale, scale);

            width += spriteRender.sprite != null ? scale * spriteRender.sprite.rect.width : 0;
            infoRenderers.Add(spriteRender);
        }

        // Centres the row on the parent by placing each sprite at its own centre, starting half
        // the total width to the left. Widths 1 and 2 give a total of 3, so the centres fall at -1
        // and 0.5 and the row spans -1.5 to 1.5.
        float half = -width * 0.5f;
        for (int pindex = 0; pindex < infoRenderers.Count; ++pindex)
        {
            SpriteRenderer spriteRender = infoRenderers[pindex];
            SymbolInfo info = infos[pindex];
            float scale = 0.5f * info.scale;
            float halfWidth = spriteRender.sprite != null ? scale * spriteRender.sprite.rect.width * 0.5f : 0;
            half += halfWidth;
            spriteRender.transform.localPosition = new Vector3(half, 0, 0);
            half += halfWidth;
        }

        for (int pindex = 0; pindex < sprites.Count; ++pindex)
        {
            sprites[pindex].enabled = false;
        }
    }

    //-----------------------------------struct------------------------------------
    public enum SymbolType
    {
        Numeral,
        Character,
    }

    /// <summary>
    /// Describes one sprite of a symbol; scale feeds Draw's sizing and depth becomes the sorting
    /// order.
    /// </summary>
    public struct SymbolInfo
    {
        public SymbolType type;
        public string preName;
        public string name;
        public float scale;
        public int depth;

        public SymbolInfo(SymbolType type, string preName, string name, float size, int depth)
        {
            this.type = type;
            this.preName = preName;
            this.name = name;
            scale = size;
            this.depth = depth;
        }

        public string GetSpriteName()
        {
            if (type == SymbolType.Numeral)
            {
                return preName + name;
            }
            return name;
        }
    }
}
