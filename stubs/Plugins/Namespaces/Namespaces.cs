// Stand-in for namespaces the scripts import but use nothing from: SimpleJSON, DOTween (DG.Tweening), and UI, Common, AssemblyCSharp (no own class of the game belongs there).
namespace SimpleJSON
{
}

namespace DG.Tweening
{
}

namespace UI
{
}

namespace Common
{
}

namespace AssemblyCSharp
{
}
