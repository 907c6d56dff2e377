/// <summary>
/// State shared between scenes: the ship picked in the shop, which the race shows, and the ship
/// table that the shop fills.
/// </summary>
public static class Global
{
    public static int TrainSelect;
    public static Ship[] ships = NewShips();

    /// <summary>
    /// Every ship gets a colour array, so SaveLocalData can fill it for ships loadShip leaves out.
    /// </summary>
    static Ship[] NewShips()
    {
        Ship[] table = new Ship[7];
        for (int i = 0; i < table.Length; i++)
        {
            table[i].idcolor = new int[3];
        }
        return table;
    }
}

/// <summary>
/// One ship of the shop: its price (spent), stats, owned colours (1 owned) and the colour in use.
/// </summary>
public struct Ship
{
    public string name;
    public float spent;
    public float health;
    public float speed;
    public float rotationspeed;
    public float canon;
    public float damage;
    public float range;
    public float boom;
    public float accuracy;
    public float bullettime;
    public int[] idcolor;
    public int selectedcolor;
}
