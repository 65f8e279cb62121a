/*
 * Declares one operation that carries out a given print command.
 */
namespace EvneZo
{
    using EvneZo.Templates;

    internal interface IPrintService
    {
        void Execute(PrintCommand command);
    }
}
