using UnityEngine;

public class RefLanguage
{
    public static SystemLanguage CurLang;
}
