/*
 * Declares an empty class with only a parameterless constructor and no behavior.
 */
namespace CheckUpBF
{
    public class EvealuateFactorS
    {
        public EvealuateFactorS()
        { }
    }
}
