/*
 * Shared game state held in statics: the current stage and room, the selected item, and named
 * stores of booleans and integers for flags, coins, items, settings and counters, each obtained by
 * its key through GetInstance.
 */
using com.dornetro.unityLibraries.LS;

public class Globals
{
    //グローバル変数
    public static int nowStage = 1;
    public static int nowRoom = 1;

    public static com.dornetro.unityLibraries.LS.Globals.SavableBool flags = com.dornetro.unityLibraries.LS.Globals.SavableBool.GetInstance("flags");
    public static com.dornetro.unityLibraries.LS.Globals.SavableBool coins = com.dornetro.unityLibraries.LS.Globals.SavableBool.GetInstance("coins");
    //所持アイテム
    public static int selectedItem = 0;
    public static com.dornetro.unityLibraries.LS.Globals.SavableInt itemBag = com.dornetro.unityLibraries.LS.Globals.SavableInt.GetInstance ("itemBag");
    public static com.dornetro.unityLibraries.LS.Globals.SavableInt setting = com.dornetro.unityLibraries.LS.Globals.SavableInt.GetInstance ("setting");
    public static com.dornetro.unityLibraries.LS.Globals.SavableInt count = com.dornetro.unityLibraries.LS.Globals.SavableInt.GetInstance ("count");

    /// <summary>
    /// Clears flags, itemBag and setting and deselects the item. coins, count, nowStage and nowRoom
    /// are not touched here, so paid hints and the hint coin counter survive a reset.
    /// </summary>
    public static void ResetAllData(){
        flags["backgroundOut"] = false;
        flags.deleteAll ();
        itemBag.deleteAll ();
        setting.deleteAll ();
        selectedItem = 0;
    }
}
