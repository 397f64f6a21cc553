// Namespace of the game's table tools; the generated tables (SoundTemplate) import it but use nothing from it.
namespace NorraDorCsv
{
}
