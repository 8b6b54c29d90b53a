// MapScene: the map, loaded over GameScene by OpenMapScr.OpenMap; its close button unloads it.
using UnityEngine;

public static partial class Scenes
{
    static partial void MapScene()
    {
        var canvas = Kit.Canvas("MapCanvas");
        Kit.Image(canvas, "MapImage");
        Kit.Button(canvas, "CloseMap", Kit.Add<OpenMapScr>(canvas).CloseMap, "Close");
    }
}
