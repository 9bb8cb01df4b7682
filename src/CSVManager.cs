/*
 * Loads each game table in a fixed sequence by creating its loader and calling LoadData. This
 * fills the static dictionaries that the getters read, so it must run before any getter is used.
 */
using CSVData;
using UnityEngine;

public class CSVManager
{
    public static void LoadCsv()
    {
        CSVRatData _ratData = new CSVRatData();
        _ratData.LoadData();

        CSVItem _Item = new CSVItem();
        _Item.LoadData();

        CSVFood _Food = new CSVFood();
        _Food.LoadData();

        CSVStory _Story = new CSVStory();
        _Story.LoadData();

        CSVBackGround _BG = new CSVBackGround();
        _BG.LoadData();

        CSVFurni _Furni = new CSVFurni();
        _Furni.LoadData();

        CSVMission _Mission = new CSVMission();
        _Mission.LoadData();

        CSVBooster _Booster = new CSVBooster();
        _Booster.LoadData();

        CSVRoll _Roll = new CSVRoll();
        _Roll.LoadData();
    }
}
