// Stand-in for DOTween: GamePlayUiManager only imports DG.Tweening, so one empty type makes the
// namespace exist.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
