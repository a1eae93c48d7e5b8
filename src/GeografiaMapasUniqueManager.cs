/*
 * Sets up and drives a country map lesson. Initialize clones a template plaque into each country,
 * writes the country's upper-cased display name on it and hides it. Selection then shows one
 * plaque at a time, unless SetNameTagsActive has shown them all, and the two methods share the
 * showingNames and labelShowing state. The remaining public methods recolor each country's child
 * object named "Mesh": by material name prefix, to one color, per country, or by copying the blue
 * channel into red and green.
 */
using System;
using UnityEngine;

public class GeografiaMapasUniqueManager : UniqueLessonManager 
{
    GameObject dataBarPrefab;
    GameObject plaquePrefab;
    public GameObject[] overlays;
    public SelectableObject[] countries;
    private bool showingNames;
    private GameObject labelShowing;

    protected override void Initialize ()
    {
        GameObject.Find("MainMenuBtn").name = "GeoMainBtn";
        // A new GameObject starts at the world origin, so this empty object becomes the pivot that
        // the camera's angle limits use.
        GameObject center = new GameObject("SceneCenter");
        
        cameraHover.LimitCameraAngles(-35.0f, 35.0f, -50.0f, 50.0f, center.transform);
        cameraHover.distance = 0.6f;

        // Passing true includes inactive objects in the search. If several objects are named
        // "Plaque", the last one found becomes the template. At least one must exist, or the
        // Instantiate call below has nothing to clone.
        Component[] children = GameObject.Find("SceneObjects").GetComponentsInChildren(typeof(Transform), true);
        foreach(Transform t in children)
        {
            if(t.gameObject.name == "Plaque")
            {
                plaquePrefab = t.gameObject;
            }
            
        }

        foreach(SelectableObject selectable in countries)
        {
            Transform pos = selectable.GetCenter();
            // Each clone takes the pose of the country's center transform and is then parented to
            // the country, so it moves with it.
            GameObject plaque = (GameObject)Instantiate(plaquePrefab);
            plaque.transform.position = pos.position;
            plaque.transform.rotation = pos.rotation;
            plaque.transform.parent = selectable.gameObject.transform;

            // ObjectWasSelected and SetNameTagsActive find plaques by this name, so the two must
            // stay in step.
            plaque.name = "NamePlaque";

            // Only the first UILabel in the plaque, inactive ones included, receives the name.
            UILabel l = (UILabel)plaque.GetComponentsInChildren(typeof(UILabel), true)[0];
            l.text = selectable.GetDisplayName().ToUpper();
            Component[] plaquechildren = plaque.GetComponentsInChildren(typeof(Transform), true);
            foreach(Transform t in plaquechildren)
            {
                if(t.gameObject.name == "Board")
                {
                    Vector3 scale = t.localScale;
                    // The board's width follows the text's relative width: a relativeSize.x of 10
                    // gives a local x scale of 0.12. The other axes keep their values.
                    scale.x = l.relativeSize.x * 0.012f;
                    t.localScale = scale;
                }
            }


            // Plaques start hidden, so a name appears only on selection or through
            // SetNameTagsActive(true).
            plaque.SetActive(false);
        }
        

    }

    public override void ObjectWasSelected (SelectableObject obj)
    {
        // While all names are shown, selection changes nothing, so no plaque gets hidden here.
        if(!showingNames)
        {
            // Hides the previous plaque first. If obj is not one of the countries, nothing
            // replaces it.
            if(labelShowing != null)
                labelShowing.SetActive(false);

            foreach(SelectableObject selectable in countries)
            {
                if(selectable == obj)
                {
                    Component[] children = obj.gameObject.GetComponentsInChildren(typeof(Transform), true);
                    
                    foreach(Transform t in children)
                    {
                        if(t.gameObject.name == "NamePlaque")
                        {
                            t.gameObject.SetActive(true);
                            // Remembers the shown plaque so that the next selection can hide it.
                            labelShowing = t.gameObject;
                        }
                    }
                }
            }
        }
    }

    public void SetNameTagsActive(bool show)
    {
        showingNames = show;
        // After this call every plaque matches show, so there is no single plaque left to track.
        labelShowing = null;
        foreach(SelectableObject selectable in countries)
        {
            GameObject country = selectable.gameObject;
            Component[] children = country.GetComponentsInChildren(typeof(Transform), true);
            foreach(Transform t in children)
            {
                if(t.gameObject.name == "NamePlaque")
                {
                    t.gameObject.SetActive(show);
                }
            }
        }
    }

    public void TakeColorFromMap()
    {
        foreach(SelectableObject selectable in countries)
        {
            // Without the true flag, inactive children are skipped here and in the other recolor
            // methods.
            Component[] children = selectable.gameObject.GetComponentsInChildren(typeof(Transform));
            foreach(Transform t in children)
            {
                if(t.gameObject.name == "Mesh")
                {
                    // Reading renderer.material gives this renderer its own material instance, so
                    // only this country's color changes.
                    Color mc = t.gameObject.renderer.material.color;
                    // Red and green are set equal to blue, which turns the color grey at the blue
                    // channel's intensity. Alpha is left as it was.
                    mc.r = mc.b;
                    mc.g = mc.b;
                    t.gameObject.renderer.material.color = mc;
                }
            }
        }
    }

    public void SetWholeMapToColor(Color c)
    {
        foreach(SelectableObject selectable in countries)
        {
            Component[] children = selectable.gameObject.GetComponentsInChildren(typeof(Transform));
            foreach(Transform t in children)
            {
                if(t.gameObject.name == "Mesh")
                {
                    t.gameObject.renderer.material.color = c;
                }
            }
        }
    }

    public void PutColorOnMap()
    {
        foreach(SelectableObject selectable in countries)
        {
            Component[] children = selectable.gameObject.GetComponentsInChildren(typeof(Transform));
            foreach(Transform t in children)
            {
                if(t.gameObject.name == "Mesh")
                {
                    // StartsWith still matches after Unity adds " (Instance)" to a material's
                    // name. A mesh whose material matches none of the prefixes keeps its current
                    // color.
                    if(t.gameObject.renderer.material.name.StartsWith("Map1"))
                    {
                        t.gameObject.renderer.material.color = new Color(0.5921569f,0.5137255f,0.627451f);
                    }
                    else if(t.gameObject.renderer.material.name.StartsWith("Map2"))
                    {
                        t.gameObject.renderer.material.color = new Color(0.42745098f,0.63529414f,0.40784314f);
                    }
                    else if(t.gameObject.renderer.material.name.StartsWith("Map3"))
                    {
                        t.gameObject.renderer.material.color = new Color(0.84313726f,0.7294118f,0.3254902f);
                    }
                    else if(t.gameObject.renderer.material.name.StartsWith("Map4"))
                    {
                        t.gameObject.renderer.material.color = new Color(0.85882354f,0.54509807f,0.34117648f);
                    }
                    else if(t.gameObject.renderer.material.name.StartsWith("Map5"))
                    {
                        t.gameObject.renderer.material.color = new Color(0.3019608f,0.47843137f,0.654902f);
                    }
                    else if(t.gameObject.renderer.material.name.StartsWith("MapAnt"))
                    {
                        t.gameObject.renderer.material.color = new Color(0.6627451f, 0.6627451f, 0.6627451f);
                    }


                }
            }
        }
    }

    public void SetCountryColor(string name, Color color)
    {
        foreach(SelectableObject selectable in countries)
        {
            // Matches by GameObject name, so every country with that name is recolored, and none
            // if nothing matches.
            if(selectable.gameObject.name == name)
            {
                Component[] children = selectable.gameObject.GetComponentsInChildren(typeof(Transform));
                foreach(Transform t in children)
                {
                    if(t.gameObject.name == "Mesh")
                    {
                        t.gameObject.renderer.material.color = color;
                    }
                }
            }
        }
    }

    protected Color GetColorForValue(float value, float min, float max)
    {
        // The value maps linearly from white at min to (0, 0, 1) at max. For example, value 25
        // with min 0 and max 100 gives a proportion of 0.25 and the color (0.75, 0.75, 1). Values
        // outside the range give components outside 0..1.
        float proportion = (value - min)/(max-min);
        return new Color(1.0f - proportion, 1.0f-proportion, 1.0f);
    }



}
