// Stand-in for the lightning bolt asset's namespace: the game only names it in `using` lines, so it
// is compiled into the game's scripts as well.
namespace DigitalRuby.LightningBolt
{
}
