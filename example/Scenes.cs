// The scenes of the build, made in code out of the game's own classes with the Inspector values
// they need (there are no scene files here). Art is left blank.
using UnityEngine;

public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "menu") MenuScene.Build();
        else if (name == "garage" || name == "mainmenu" || name == "newmainmenu") GarageScene.Build(name);
        else RideScene.Build(name);
    }
}
