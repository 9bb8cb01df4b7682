/*
 * Stands in for the game's prefab assets, made in code and registered with the player: one rat
 * per rat ID (Rat/{id}, handed to the Stage's RatPoolManager), Item/{id} for each row of the item
 * table and Furni/{id} for each row of the furniture table.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Prefabs
{
    // The rat prefabs, in ID order, for RatPoolManager.Prefabs.
    public static List<RatPoolManager.StageControlPrefab> Rats = new List<RatPoolManager.StageControlPrefab>();

    public static void Register(string root)
    {
        string csv = Path.Combine(root, "src", "Resources", "csv");

        Rats = new List<RatPoolManager.StageControlPrefab>();
        foreach (uint id in ReadIDs(Path.Combine(csv, "rat.csv")))
        {
            GameObject rat = MakeRat(id);
            Host.RegisterPrefab("Rat/" + id, rat);
            RatPoolManager.StageControlPrefab prefab = new RatPoolManager.StageControlPrefab();
            prefab.ID = id;
            prefab.Obj = rat;
            Rats.Add(prefab);
        }

        foreach (uint id in ReadIDs(Path.Combine(csv, "item.csv")))
        {
            Host.RegisterPrefab("Item/" + id, MakeItem(id));
        }

        foreach (uint id in ReadIDs(Path.Combine(csv, "furniture.csv")))
        {
            Host.RegisterPrefab("Furni/" + id, MakeFurni(id));
        }
    }

    static GameObject MakeRat(uint id)
    {
        GameObject go = new GameObject("Rat" + id);
        StageRat rat = go.AddComponent<StageRat>();
        rat.ID = id;
        rat.Sky = Child("Sky", go.transform, 0f, 0f);
        rat.Base = Child("Base", go.transform, 0f, 0f);
        rat.Ani = Child("Ani", go.transform, 0f, 0f).AddComponent<Animator>();
        rat.EyeAni = Child("EyeAni", go.transform, 0f, 0f).AddComponent<Animator>();
        // The controllers' entry state, the one StageRat takes a new rat to be in.
        rat.Ani.Play(AniState.Sit.ToString());
        rat.EyeAni.Play(AniState.Sit.ToString());
        return go;
    }

    static GameObject MakeItem(uint id)
    {
        GameObject go = new GameObject("Item" + id);
        ItemPrefab item = go.AddComponent<ItemPrefab>();
        item.Quternion = 180f;
        item.state = AniState.Dance;
        item.ItemAni = Child("Ani", go.transform, 0f, 0f).AddComponent<Animator>();
        item.ItemAni.Play("Idle");
        return go;
    }

    // A piece of furniture at its origin: a ladder on its left, a place on top, a way out above.
    static GameObject MakeFurni(uint id)
    {
        GameObject go = new GameObject("Furni" + id);
        FurniPrefab furni = go.AddComponent<FurniPrefab>();
        furni.Quternion = 180f;
        furni.state = AniState.Sit;

        furni.Ladder = Child("Ladder", go.transform, 0f, 0f).transform;
        Child("0", furni.Ladder, -1.5f, 0f);
        Child("1", furni.Ladder, -1.5f, 1.5f);

        furni.Path = Child("Path", go.transform, 0f, 0f).transform;
        Child("0", furni.Path, -1f, 1.5f);
        Child("1", furni.Path, -0.5f, 1.5f);
        Child("2", furni.Path, 0f, 1.5f);

        furni.Out = Child("Out", go.transform, 0f, 0f).transform;
        Child("0", furni.Out, 0f, 1.5f);
        Child("1", furni.Out, 0f, 12f);
        return go;
    }

    static GameObject Child(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    // The IDs in the first column of a table (header line first).
    static List<uint> ReadIDs(string file)
    {
        List<uint> ids = new List<uint>();
        string[] lines = File.ReadAllText(file).Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            ids.Add(uint.Parse(lines[i].Split(',')[0]));
        }
        return ids;
    }
}
