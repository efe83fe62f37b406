namespace Fleet.StateManagement
{
    /// <summary>
    /// Tells the parts that show company data (the side menu) that it changed.
    /// </summary>
    public class CompanyStateManagement
    {
        public event Action OnChangeRefreshAction;

        public void OnChangeRefreshMethod() => OnChangeRefreshAction?.Invoke();
    }
}
