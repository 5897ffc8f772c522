using System.Numerics;

/// <summary>
/// Coin amounts between the config form (a value and a unit of 1000s) and the screen's short form.
/// </summary>
public static class Unit2String
{
    /// <summary>
    /// Each unit is a thousand times the one before.
    /// </summary>
    public enum UnitType
    {
        None,
        K,
        M,
        B,
        T
    }

    static readonly string[] names = { "", "K", "M", "B", "T" };

    public static UnitType UType(int unit)
    {
        return (UnitType)unit;
    }

    /// <summary>
    /// The whole-number string of value x 1000^unit; value counts to three decimals.
    /// </summary>
    public static string UnitToString(double value, UnitType unit)
    {
        BigInteger milli = new BigInteger(System.Math.Round(value * 1000));
        return (milli * BigInteger.Pow(1000, (int)unit) / 1000).ToString();
    }

    /// <summary>
    /// "1234567" gives "1.23M" (cut, not rounded), or "1M" without decimals. After T come aa, ab, ...
    /// </summary>
    public static string StringToUnit(string number, bool decimals = true)
    {
        int unit = (number.Length - 1) / 3;
        if (unit == 0)
        {
            return number;
        }
        int head = number.Length - unit * 3;
        string text = number.Substring(0, head);
        if (decimals)
        {
            text += "." + number.Substring(head, 2);
        }
        int letters = unit - names.Length;
        return text + (letters < 0 ? names[unit] : $"{(char)('a' + letters / 26)}{(char)('a' + letters % 26)}");
    }
}
