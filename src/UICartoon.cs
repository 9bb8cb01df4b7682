/*
 * Shows a paged comic for a story ID. A Setting coroutine waits for the cache, blinks a loading
 * image, loads every cut texture from an asset bundle, and then wires the Next, Prev, End and
 * close buttons to page through the textures. The static CartoonFlag is true only while this
 * loading runs. One Setting overload stores a callback in _act, which Out runs before closing; the
 * other overload clears it. Load and Setting share Loading, Page and cartoonTextures: Setting
 * lowers Loading once the textures are in, which ends the blink loop.
 */
using DataClass;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICartoon : UIBase
{
    public static bool CartoonFlag = false;
    /// <summary>
    /// Filled in cut order, so a list index is also a page number.
    /// </summary>
    List<Texture> cartoonTextures;
    public RawImage image;
    public Button Next;
    public Button Prev;
    public Button OutBtn;
    public Button EndBtn;
    /// <summary>
    /// The two frames the loading screen alternates between; it must hold at least two entries.
    /// </summary>
    public Texture[] LoadTex;
    int Page;
    bool Loading;

    /// <summary>
    /// Run by Out before the base close; it is null after opening through the UIBase overload.
    /// </summary>
    private System.Action _act;

    /// <summary>
    /// Flips between LoadTex[1] and LoadTex[0] once a second until Loading goes false, then shows
    /// the current page. That last step can come up to a second after Setting has already shown the
    /// page.
    /// </summary>
    IEnumerator Load() // 로딩 화면
    {
        Loading = true;

        bool Check = false;
        while(Loading)
        {
            if (Check)
            {
                image.texture = LoadTex[0];
            }
            else
            {
                image.texture = LoadTex[1];
            }
            Check = !Check;
            yield return new WaitForSeconds(1);
        }
        image.texture = cartoonTextures[Page];
    }

    public IEnumerator Setting(uint ID, UIBase ui) // 카툰 세팅
    {
        // Asset bundle caching must be ready before LoadFromCacheOrDownload is used.
        while (!Caching.ready)
        {
            yield return null;
        }

        // Clears any callback left by the other overload, so Out does not run it again.
        _act = null;

        CartoonFlag = true;
        // Removes listeners from earlier openings, so one click does not fire once per past call.
        Next.onClick.RemoveAllListeners();
        Prev.onClick.RemoveAllListeners();
        OutBtn.onClick.RemoveAllListeners();
        EndBtn.onClick.RemoveAllListeners();
        // In the starting state only Next is visible, because page 0 has nothing before it.
        Prev.transform.parent.gameObject.SetActive(false);
        EndBtn.transform.parent.gameObject.SetActive(false);
        Next.transform.parent.gameObject.SetActive(true);

        gameObject.SetActive(true);

        StartCoroutine(Load()); // 로딩 화면

        string BundleName;

        // IDs up to 10 come from the first bundle and 11 and above from the second; for example,
        // ID 10 uses /cartoon and ID 11 uses /cartoon2.
        if (ID <= 10)
        {
            BundleName = "/cartoon";
        }
        else
        {
            BundleName = "/cartoon2";
        }

        // Builds a jar URL pointing into the assets folder of the application archive found at
        // dataPath.
        string BundlePath = HUM_StringControl.Func.PlusStrings("jar:file://", Application.dataPath, "!/assets", BundleName);
        Debug.Log(BundlePath);
        // Passing version 0 means a cached copy is reused once it exists.
        using (WWW www = WWW.LoadFromCacheOrDownload(BundlePath, 0))
        {
            yield return www;
            // On failure the flag is reset and the panel closed before the exception ends the
            // coroutine.
            if (www.error != null)
            {
                CartoonFlag = false;
                Out();
                throw new UnityException("WWW Error");
            }
            AssetBundle bundle = www.assetBundle;
            // The story table's cut value plus one gives the texture count; for example, a value
            // of 4 for ID 7 loads the assets 7_0 through 7_4.
            uint Cuts = CSVData.CSVStory.GetStoryCuts(ID) + 1;

            cartoonTextures = new List<Texture>();

            for (int k = 0; k < Cuts; ++k)
            {
                string path = HUM_StringControl.Func.PlusStrings(ID.ToString(), "_", k.ToString());

                AssetBundleRequest request = bundle.LoadAssetAsync(path);
                yield return request;
                // A missing or non-texture asset becomes null through the as cast and is still
                // added, which keeps indices aligned with pages.
                Texture2D tex = request.asset as Texture2D;
                Resources.UnloadUnusedAssets();
                cartoonTextures.Add(tex);
            }

            // Passing false unloads the bundle but keeps the textures already loaded, which the
            // list still references.
            bundle.Unload(false);
            www.Dispose();



        }
        // Ends the Load loop; the first page is also shown here directly.
        Loading = false;
        Page = 0;
        image.texture = cartoonTextures[Page];

        // Next moves forward one page; reaching the second-to-last index swaps Next for End. For
        // example, with 5 textures, pressing Next on page 2 shows page 3, hides Next and shows
        // End.
        Next.onClick.AddListener(delegate ()
        {
            if (Page < cartoonTextures.Count - 1)
            {
                Prev.transform.parent.gameObject.SetActive(true);
                image.texture = cartoonTextures[++Page];
                if (Page == cartoonTextures.Count - 2)
                {
                    Next.transform.parent.gameObject.SetActive(false);
                    EndBtn.transform.parent.gameObject.SetActive(true);
                }
            }
        });

        // Prev moves back one page, brings back Next and hides End; at page 0 Prev hides itself
        // again.
        Prev.onClick.AddListener(delegate ()
        {
            if (Page > 0)
            {
                Next.transform.parent.gameObject.SetActive(true);
                image.texture = cartoonTextures[--Page];
                EndBtn.transform.parent.gameObject.SetActive(false);
                if (Page == 0)
                {
                    Prev.transform.parent.gameObject.SetActive(false);
                }
            }
        });

        EndBtn.onClick.AddListener(delegate ()
        {
            Out();
        });


        OutBtn.onClick.AddListener(delegate ()
        {
            Out();

        });


        // Loading is finished, so the flag stays false while the comic is being browsed.
        CartoonFlag = false;

        // Adds Out to StageBase's list of close actions, once per Setting call.
        StageBase.UIOuts.Add(Out);

    }

    /// <summary>
    /// Same flow as the other overload, but it plays a popup sound and keeps Act so that closing
    /// the comic runs it.
    /// </summary>
    public IEnumerator Setting(uint ID, System.Action Act) // 카툰 세팅
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        CartoonFlag = true;

        _act = Act;

        Next.onClick.RemoveAllListeners();
        Prev.onClick.RemoveAllListeners();
        OutBtn.onClick.RemoveAllListeners();
        EndBtn.onClick.RemoveAllListeners();

        Prev.transform.parent.gameObject.SetActive(false);
        EndBtn.transform.parent.gameObject.SetActive(false);
        Next.transform.parent.gameObject.SetActive(true);


        SoundManager.PlaySFX(SoundManager.SFX.Popup);
        gameObject.SetActive(true);

        StartCoroutine(Load()); // 로딩 화면

        string BundleName;

        if (ID <= 10)
        {
            BundleName = "/cartoon";
        }
        else
        {
            BundleName = "/cartoon2";
        }

        string BundlePath = HUM_StringControl.Func.PlusStrings("jar:file://", Application.dataPath, "!/assets", BundleName);
        Debug.Log(BundlePath);
        using (WWW www = WWW.LoadFromCacheOrDownload(BundlePath, 0))
        {
            yield return www;
            if (www.error != null)
            {
                CartoonFlag = false;
                Out();
                throw new UnityException("WWW Error");
            }
            AssetBundle bundle = www.assetBundle;
            uint Cuts = CSVData.CSVStory.GetStoryCuts(ID) + 1;
            cartoonTextures = new List<Texture>();

            for (int k = 0; k < Cuts; ++k)
            {
                string path = HUM_StringControl.Func.PlusStrings(ID.ToString(), "_", k.ToString());

                AssetBundleRequest request = bundle.LoadAssetAsync(path);
                yield return request;
                Texture2D tex = request.asset as Texture2D;
                Resources.UnloadUnusedAssets();
                cartoonTextures.Add(tex);
            }

            bundle.Unload(false);
            www.Dispose();



        }
        Loading = false;
        Page = 0;
        image.texture = cartoonTextures[Page];

        Next.onClick.AddListener(delegate ()
        {
            if (Page < cartoonTextures.Count - 1)
            {
                Prev.transform.parent.gameObject.SetActive(true);
                image.texture = cartoonTextures[++Page];
                Debug.Log("Page : " + Page);
                if (Page == cartoonTextures.Count - 2)
                {
                    Next.transform.parent.gameObject.SetActive(false);
                    EndBtn.transform.parent.gameObject.SetActive(true);
                }
            }
        });

        Prev.onClick.AddListener(delegate ()
        {
            if (Page > 0)
            {
                Next.transform.parent.gameObject.SetActive(true);
                EndBtn.transform.parent.gameObject.SetActive(false);
                image.texture = cartoonTextures[--Page];
                if (Page == 0)
                {
                    Prev.transform.parent.gameObject.SetActive(false);
                }
            }
        });

        EndBtn.onClick.AddListener(delegate()
        {
            Out();
        });


        OutBtn.onClick.AddListener(delegate()
        {
            Out();

        });


        CartoonFlag = false;

        StageBase.UIOuts.Add(Out);

    }

    /// <summary>
    /// Runs the stored callback first, then closes through the base class.
    /// </summary>
    public override void Out(bool Sound = true)
    {
        if(_act != null)
        {
            _act.Invoke();
        }
        base.Out(Sound);
    }


}
