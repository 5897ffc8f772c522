using System.Numerics;

/// <summary>
/// Arithmetic on coin amounts held as whole-number strings of any size.
/// </summary>
public static class CalculatorUtil
{
    /// <summary>
    /// a + b; a minus sign on b takes it off.
    /// </summary>
    public static string Addition(string a, string b)
    {
        return (BigInteger.Parse(a) + BigInteger.Parse(b)).ToString();
    }
}
