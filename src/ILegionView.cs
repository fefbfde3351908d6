/// <summary>
/// Legion view contract with hide and show calls, plus SetLastView, which takes a LegionViewType
/// and returns an int.
/// </summary>
public interface ILegionView
{
	void UnVisiable();
	void Visiable();
	int SetLastView(LegionViewType type);
}
