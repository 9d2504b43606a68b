/// <summary>
/// The rules of a board that StageGame reads its targets through.
/// </summary>
public interface Board
{
    HitPoint GetConfigPoint(string s);
}

public class StageBoard01 : X01Board
{
}

public class StageBoard02 : X01Board
{
}

public class TenRingBoard : X01Board
{
}
