/*
 * Static one-line wrappers that name each game sound, so callers never spell clip names
 * themselves. Music goes through PlayRenderedMusic, and every effect goes through
 * PlaySoundGameClips with the same false and 1f arguments, so a renamed clip asset needs only its
 * string changed here.
 */
using UnityEngine;

public class NAudioManager : MonoBehaviour
{
    public static void GameplayMusic()
    {
        // Music uses a separate AlteVex entry point that takes only the clip name.
        AlteVex.PlayRenderedMusic("Main_music");
    }
    public static void ButtonClick()
    {
        AlteVex.PlaySoundGameClips("Button_click",false,1f);
    }
    public static void ButtonBack()
    {
        AlteVex.PlaySoundGameClips("Button_close",false,1f);
    }
    public static void StampThemeClear()
    {
        AlteVex.PlaySoundGameClips("Stamp_ThemeClear",false,1f);
    }
    public static void Coin()
    {
        AlteVex.PlaySoundGameClips("Coin",false,1f);
    }
    public static void Star()
    {
        AlteVex.PlaySoundGameClips("Star",false,1f);
    }
    public static void Star_Particle()
    {
        AlteVex.PlaySoundGameClips("Star_Particle",false,1f);
    }
    public static void WrongWord()
    {
        AlteVex.PlaySoundGameClips("WrongWord",false,1f);
    }
    public static void Level_Clear(){
        AlteVex.PlaySoundGameClips("Level_Clear",false,1f);
    }
    public static void Button_Hint(){
        AlteVex.PlaySoundGameClips("Button_Hint",false,1f);
    }
    public static void Button_Refresh(){
        AlteVex.PlaySoundGameClips("Button_Refresh",false,1f);

    }
    public static void Button_Bonus(){
        AlteVex.PlaySoundGameClips("Button_Bonus",false,1f);
    }
}
