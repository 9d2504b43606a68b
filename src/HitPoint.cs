/// <summary>
/// A place on the board: the area (1 to 20, 25 for the bull) and its multiplier.
/// </summary>
public class HitPoint
{
    public int area;
    public int mul;
    public bool isWater;

    public HitPoint()
    {
    }

    public HitPoint(int area, int mul)
    {
        Set(area, mul);
    }

    public void Set(int area, int mul)
    {
        this.area = area;
        this.mul = mul;
    }

    public int GetScore()
    {
        return area * mul;
    }

    public bool IsZero()
    {
        return GetScore() == 0;
    }

    public override bool Equals(object obj)
    {
        HitPoint other = obj as HitPoint;
        return other != null && other.area == area && other.mul == mul;
    }

    public override int GetHashCode()
    {
        return area * 4 + mul;
    }
}
