/// <summary>
/// Three car grades; MenuViewPresenter maps A, B and S to sprites 0, 1 and 2.
/// </summary>
public enum CarLevel
{
    A,
    B,
    S
	
}
