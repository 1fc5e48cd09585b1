// Stand-in for Everyplay's MiniJson: src only imports the namespace and calls none of it (JSON goes through LitJson).
namespace EveryplayMiniJson
{
}
