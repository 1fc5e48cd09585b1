// Stand-in for the JsonFx namespace that the brainCloud SDK carries: a script imports it and uses nothing of it.
namespace BrainCloud.JsonFx.Json
{
}
