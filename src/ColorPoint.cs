/*
 * Blends the _Color and _RimColor of every renderer in Bodies toward a target pair, C_Color and
 * R_Color. NowColor and NowRColor hold the starting colours, and mt tracks blend progress from 0
 * to 1. Targets come from ZombieColorArea triggers, from a freeze started by Freezed, or from
 * TeXiaoKaiGuan's environment colours once the area timer has run out. The current colour is
 * always sampled from the material on Bodies[0] before a new blend starts.
 */
using UnityEngine;

public class ColorPoint : MonoBehaviour {
    public Transform[] Bodies;
    private Color NowColor, NowRColor;
    private Color C_Color = new Color(0.48f, 0.48f, 0.48f, 1.0f);
    private Color R_Color = new Color(0.7f, 0.55f, 0.25f, 1.0f);
    private float mt;
    private float inArea;
    private float F_Time;
    private Color OriColor, OriRColor;

    void Start()
    {
        NowColor = C_Color;
        NowRColor = R_Color;
    }

    void OnTriggerEnter(Collider Area)
    {
        // Entering an area is ignored while frozen. OnTriggerStay then keeps inArea at 1, so after
        // leaving the area its colour holds for about one second before the environment colour
        // takes over.
        if (Area.tag == "ColorArea" && F_Time <= 0.0f)
        {
            inArea = 2.0f;
            ZombieColorArea ZCArea = Area.gameObject.GetComponent("ZombieColorArea") as ZombieColorArea;
            // The blend restarts only when the area's colour differs from the current target; the
            // rim colour is not compared.
            if (C_Color != ZCArea.AreaColor)
            {
                // Each blend starts from the material's present colour, so a blend cut off halfway
                // continues without a jump.
                NowColor = Bodies[0].renderer.material.GetColor("_Color");
                NowRColor = Bodies[0].renderer.material.GetColor("_RimColor");
                mt = 0.0f;
                C_Color = ZCArea.AreaColor;
                R_Color = ZCArea.RimColor;
            }
        }
    }

    void OnTriggerStay(Collider Area)
    {
        if (Area.tag == "ColorArea" && F_Time <= 0.0f)
        {
            inArea = 1.0f;
        }
    }

    void Freezed(float FrezeeTime)
    {
        OriColor = Bodies[0].renderer.material.GetColor("_Color");
        OriRColor = Bodies[0].renderer.material.GetColor("_RimColor");
        F_Time = FrezeeTime;

    }
    // Update is called once per frame
    void Update()
    {
        if (F_Time > 0.0f)
        {
            // Example: after Freezed(2) the body stays blue for about 1.5 s, then blends back to
            // the colours saved at the start of the freeze during the last 0.5 s.
            if (F_Time > 0.5f)
            {
                if (C_Color != new Color(0.2f, 0.3f, 0.6f, 1.0f))
                {
                    NowColor = Bodies[0].renderer.material.GetColor("_Color");
                    NowRColor = Bodies[0].renderer.material.GetColor("_RimColor");
                    mt = 0.0f;
                    C_Color = new Color(0.2f, 0.3f, 0.6f, 1.0f);
                    R_Color = new Color(0.3f, 0.5f, 1.0f, 1.0f);
                }
            }
            else
            {
                if (C_Color != OriColor)
                {
                    NowColor = Bodies[0].renderer.material.GetColor("_Color");
                    NowRColor = Bodies[0].renderer.material.GetColor("_RimColor");
                    mt = 0.0f;
                    C_Color = OriColor;
                    R_Color = OriRColor;
                }
            }
            F_Time -= 1.0f * Time.deltaTime;
        }
        // This also runs in the same frame in which F_Time reaches zero, so the move back toward
        // the area or environment colour starts at once.
        if (F_Time <= 0.0f)
        {
            if (inArea > 0.0f)
            {
                inArea -= 1.0f * Time.deltaTime;
            }
            else
            {
                if (C_Color != TeXiaoKaiGuan._EnvColor)
                {
                    NowColor = Bodies[0].renderer.material.GetColor("_Color");
                    NowRColor = Bodies[0].renderer.material.GetColor("_RimColor");
                    C_Color = TeXiaoKaiGuan._EnvColor;
                    R_Color = TeXiaoKaiGuan._EnvRimColor;
                    mt = 0.0f;
                }
            }
        }
        // mt rises by 1 per second, so every blend takes about one second; Color.Lerp clamps the
        // value that overshoots 1 on the last step.
        if (mt < 1.0f)
        {
            mt += 1.0f * Time.deltaTime;
            for (int i = 0; i < Bodies.Length; i++)
            {
                Bodies[i].renderer.material.SetColor("_Color", Color.Lerp(NowColor, C_Color, mt));
                Bodies[i].renderer.material.SetColor("_RimColor", Color.Lerp(NowRColor, R_Color, mt));
            }
        }
    }
}
