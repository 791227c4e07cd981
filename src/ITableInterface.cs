/*
 * Loads a table background; OptionSubstate calls it to preview and restore choices.
 */
namespace BingoParty
{
    public interface ITableInterface
    {
        void LoadTable(Table table);
    }
}
