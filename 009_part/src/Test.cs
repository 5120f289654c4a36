/*
 * Parses the first command-line argument as an int, runs FactorialOf on it in a task and prints
 * the long result, or prints a message and returns when input is missing or not an int.
 */
using System;
using System.Threading.Tasks;

public partial class Test
{
    public static async Task Main()
    {
        // Index 0 holds the program path, so the slice keeps only user arguments; any after the
        // first are ignored.
        string[] args = Environment.GetCommandLineArgs()[1..];

        if (args.Length == 0)
        {
            Console.WriteLine("Please enter a numeric argument.");
            Console.WriteLine("Usage: Factorial <num>");
            return;
        }

        if (!int.TryParse(args[0], out int n))
        {
            Console.WriteLine("Please provide an integer argument.");
            return;
        }

        long result = await Task.Factory.StartNew(() => FactorialOf(n));
        Console.WriteLine($"The factorial of {n} is {result}.");
    }
}
