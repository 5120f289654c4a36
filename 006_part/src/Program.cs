/*
 * Program entry point; Main has an empty body, so running it performs no action.
 */
using Lanvilia.IR;

class Program
{
    static void Main()
    {
    }
}
