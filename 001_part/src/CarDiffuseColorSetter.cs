/*
 * Sets up a car's look. On Start it gives every child material that has a _Cube property the
 * assigned cubemap, then loads the paint texture for colorNum onto each listed mesh. SetNightMode
 * switches the front-light effect and the brake, back and front light intensities between day and
 * night values. It uses a BrakeLights component when the car has one, and edits the materials
 * directly when it does not.
 */
using UnityEngine;

public class CarDiffuseColorSetter : MonoBehaviour
{
    public Cubemap cubemap;
    public MeshFilter[] meshFilters;

    public string colorTextureName;
    public int colorNum;
    bool isNightMode = false;
    public float nightBreakLightValue = 0.4821f;
    public float nightBacklightValue = 0.4821f; 
    public float nightFrontlightValue = 0.7f;
    public float dayFrontLightValue = 0.4f;
    public float carStoreFlareValue = 0.5f;
    // Use this for initialization
    void Start()
    {
        InitCubemap();
        isNightMode = false;

        SetColor(colorNum);
    }

    /// <summary>
    /// Writes into sharedMaterials, so every renderer using the same material asset gets the
    /// cubemap too. Nothing happens when no cubemap is assigned.
    /// </summary>
    public void InitCubemap()
    {
        if (cubemap != null)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in renderers)
            {
                foreach (Material mtrl in rend.sharedMaterials)
                {
                    if (mtrl.HasProperty("_Cube"))
                    {
                        mtrl.SetTexture("_Cube", cubemap);
                    }
                }
            }
        }
    }

    public void SetColor(int num)
    {
        colorNum = num;
        // Texture names are numbered from 1 while colour indices start at 0, so colorNum 2 loads
        // carColor/ followed by colorTextureName and 3.
        int colorNameNum = colorNum + 1;

        Texture2D tex = Resources.Load<Texture2D>("carColor/" + colorTextureName + colorNameNum.ToStringLookup());

        foreach (MeshFilter meshFilter in meshFilters)
        {
            if (meshFilter == null)
                continue;

            // Going through renderer.material gives each renderer its own material instance, so
            // the paint does not spread to other cars that share the asset.
            meshFilter.renderer.material.SetTexture("_MainTex", tex);
        }
    }

    public bool GetIsNight()
    {
        return isNightMode;
    }

    public void SetNightMode(bool isNight, bool isCarStore = false)
    {
        isNightMode = isNight;

        Transform frontlight = transform.FindChild("frontLightEffect");
        // The effect is switched off by day or at quality Medium or lower, and switched on at
        // night above High. At night with a quality above Medium but not above High, neither
        // branch runs and the effect keeps its current state.
        if (!isNight || QualityManager.quality <= MwQuality.Medium)
        {
            if (frontlight)
            {
                frontlight.gameObject.SetActive(false);
            }
        }
        if (isNight && QualityManager.quality > MwQuality.High)
        {
            if (frontlight)
            {
                frontlight.gameObject.SetActive(true);
            }
        }

        // In the car store at night, each direct child of the effect that has a LensFlare gets
        // carStoreFlareValue as its brightness, even if the effect was just left inactive.
        if (frontlight && isNight && isCarStore)
        {
            foreach (Transform child in frontlight.transform)
            {
                LensFlare flare = child.GetComponent<LensFlare>();
                if (flare)
                {
                    flare.brightness = carStoreFlareValue;
                }
            }
        }

        Transform backlight = transform.Find("BackLight");
        float backlightIntensity = 0;
        BrakeLights brakeLights = GetComponent<BrakeLights>();
        // A BrakeLights component gets the brake value and then InitBrakeLightStartIntensity. The
        // front light material is left untouched on this path.
        if(brakeLights)
        {
            float breakLightIntensity = 0;
            if (isNight == true)
            {
                backlightIntensity = nightBacklightValue;
                breakLightIntensity = nightBreakLightValue;
            }
            else
            {
                backlightIntensity = 0;
                breakLightIntensity = 0;
            }
            brakeLights.SetBreaklightValue(breakLightIntensity);
            brakeLights.InitBrakeLightStartIntensity();
        }
        else
        {
            Material brakeMat = null;
            Transform trBrakeLight = MwUtil.FindChildRecursive(transform, "BrakeLight");
            if (trBrakeLight)
            {
                brakeMat = trBrakeLight.renderer.material;
            }
            else
            {
                brakeMat = MwUtil.FindMaterialByContainWord(transform, "brake_lights");
            }
            // Brake intensity is the night value at night and 0 by day, as with BrakeLights.
            if (brakeMat)
            {
                brakeMat.SetFloat("_Intensity", isNight ? nightBreakLightValue : 0);
            }

            if (isNight == true)
            {
                backlightIntensity = nightBacklightValue;
            }
            else
            {
                backlightIntensity = 0;
            }

            // Only this path sets the front light material. transform.Find looks at direct
            // children only.
            Transform frontLight = transform.Find("light");
            if (frontLight)
            {
                Material frontMat = frontLight.renderer.material;
                if (frontMat)
                {
                    if (isNight)
                    {
                        frontMat.SetFloat("_Intensity", nightFrontlightValue);
                    }
                    else
                    {
                        frontMat.SetFloat("_Intensity", dayFrontLightValue);
                    }
                }
            }
        }
        if (backlight)
        {
            Material rendMat = backlight.renderer.material;
            if (rendMat)
            {
                rendMat.SetFloat("_Intensity", backlightIntensity);
            }
        }
    }
}
