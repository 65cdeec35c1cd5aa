namespace PrineBex
{
    /// <summary>
    /// 加载一个存档：成功 COMPLETE，失败 FAIL(reason)
    /// </summary>
    public class LoadSaveDataAction : NodeAction
    {
        private readonly BaseSaveData _saveData;

        public LoadSaveDataAction(BaseSaveData saveData)
        {
            _saveData = saveData;
        }

        protected override void OnStartImplement()
        {
            // Slot names from both callbacks are dropped; only the failure reason is passed on.
            _saveData.LoadData(slotName => FinishCallBack(), (slotName, reason) => FailCallBack(reason));
        }
    }
}
