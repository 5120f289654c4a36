public partial class Test
{
    /// <summary>
    /// n! computed as a long; 0 and 1 give 1.
    /// </summary>
    public static long FactorialOf(int n)
    {
        long result = 1;
        for (int i = 2; i <= n; i++)
        {
            result *= i;
        }
        return result;
    }
}
