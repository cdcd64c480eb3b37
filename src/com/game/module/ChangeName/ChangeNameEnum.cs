namespace com.game.module.ChangeName
{
    /// <summary>
    /// Chooses whose name the panel edits. Values are implicit, so role = 0 and pet = 1.
    /// </summary>
    public enum ChangeNameType//更改资料面板类型
    {
        role,//角色
        pet,//宠物
    }
    /// <summary>
    /// 更改回调
    /// </summary>
    /// <param name='name'>名称</param>
    public delegate void ChangeNameCallBack(string name);
}
