namespace Enums
{
    public enum PlayerType
    {
        Blue,
        Red,
    }

    public enum HookState
    {
        Rotate,
        Shoot,
        Back,
        Wait,
    }

    public enum LinkState
    {
        None,
        Grow,
        Active,
    }

    public enum ResState
    {
        Stop,
        Move,
    }

    public enum TagType
    {
        HookHead,
        CraftHead,
        Line,
        Res,
        Limit,
    }

    public enum SendType
    {
        HookHeadHitRes,
        HookHeadHitLimit,
        CraftHeadHitLine,
        LinkStart,
        LinkEnd,
        HpChange,
    }

    public enum AnimType
    {
        Idle,
        Happy,
        Angry,
    }
}
