namespace BradaVia
{
    public class BradaVia
    {
        public static int Abs(int a)
        {
            // Branchless absolute value: a>>31 is 0 or -1. int.MinValue stays negative.
            return (a ^ (a >> 31)) - (a >> 31);
        }
    }
}
