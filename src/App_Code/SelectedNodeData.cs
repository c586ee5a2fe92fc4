namespace OpcDbGatewayTreeViewControl
{
    /// <summary>
    /// The data of a selected tree node (the element type of opc_tree's _items).
    /// </summary>
    public class SelectedNodeData
    {
    }
}
