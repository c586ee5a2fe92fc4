/*
 * Shows the OPC server's address space as a tree and lets the user inspect and write one item at a
 * time. Page_Load checks the shared server, then Browse rebuilds the tree only while it is empty
 * or when a root node is selected; otherwise it keeps the existing tree and re-enables the detail
 * text boxes. Selecting a node raises TreeView1_SelectedNodeChanged after Page_Load, which reads
 * that item, its data type and its access rights into the boxes in Panel1. Button1_Click converts
 * the edited value text to the type named in data_type and writes it back. Errors replace the
 * tree, panel and button with the error text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Opc;
using Opc.Da;

public partial class opc_tree : System.Web.UI.Page
{
    protected List<OpcDbGatewayTreeViewControl.SelectedNodeData> _items = new List<OpcDbGatewayTreeViewControl.SelectedNodeData>();

    /// <summary>
    /// Default browse filters shared by the root browse and every recursive child browse.
    /// </summary>
    private Opc.Da.BrowseFilters m_filters = new Opc.Da.BrowseFilters();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Taken from application state, where it is shared across requests; null means no server
        // was stored there.
        OpcDbGateway.GatewayOPCServer server = (OpcDbGateway.GatewayOPCServer)Application["opc_server"];
        if (server != null)
        {
            if (server.ReconnectIfNeeded() == true)
            {     
                Browse();
            }
            else
            {
                ShowErrorMessage(String.Format("Selected OPC Server '{0}' is not connected!", server.Name));
            }
        }
        else
        {
            ShowErrorMessage("Selected OPC server is not found!");
        }       
    }

    /// <summary>
    /// Hides the tree, the detail panel and the write button so only the error text is left on the
    /// page.
    /// </summary>
    protected void ShowErrorMessage(String errorText)
    {
        ErrorUpdatePanel.Visible      = true;
        TreeView1.Visible             = false;            
        Panel1.Visible                = false;
        Button1.Visible               = false;
        ErrorTextBox.Text             = errorText;
        ErrorUpdatePanel.Update(); 
    }

    private void Browse()
    {
        try
        {
            ErrorUpdatePanel.Visible      = false;
            TreeView1.Visible             = true;
            Panel1.Visible                = true;
            Button1.Visible               = true;
            
            // An existing tree is kept unless a root node is the current selection. With no
            // selection, or a deeper node selected, the method only re-enables the text boxes and
            // returns without contacting the server.
            if (TreeView1.Nodes.Count > 0)
            {
                if (TreeView1.SelectedNode == null || TreeView1.SelectedNode.Parent != null)
                {
                    // Only direct children of Panel1 whose runtime type name is exactly TextBox
                    // are changed; a subclass of TextBox or a box nested inside another control is
                    // skipped.
                    foreach (Control control in Panel1.Controls)
                    {
                        if (control.GetType().Name == "TextBox")
                        {
                            ((TextBox)control).Enabled = true;
                        }
                    }
                    return;
                }
                else
                {
                    // A selected root node clears and locks the detail boxes and hides the write
                    // button, then falls through to rebuild the whole tree from the server.
                    foreach (Control control in Panel1.Controls)
                    {
                        if (control.GetType().Name == "TextBox")
                        {
                            ((TextBox)control).Text = String.Empty;
                            ((TextBox)control).Enabled = false;
                        }
                    }
                    Button1.Visible = false;
                }

            }

            // A null identifier browses from the root of the address space; the returned position
            // is ignored, so only the elements of this single call appear.
            Opc.ItemIdentifier item = null;
            OpcDbGateway.GatewayOPCServer server = (OpcDbGateway.GatewayOPCServer)Application["opc_server"];

            TreeNode node;

            //clear the treeview before the nodes browsing
            TreeView1.Nodes.Clear();

            Opc.Da.BrowsePosition position = null;

            Opc.Da.BrowseElement[] elements = server.Browse(
                item,
                m_filters,
                out position);

            if (elements != null)
            {
                foreach (Opc.Da.BrowseElement element in elements)  
                {
                    node = new TreeNode();
                    // The display text is HTML-encoded while Value keeps the raw item name, which
                    // TreeView1_SelectedNodeChanged later uses as the item to read.
                    node.Text = Server.HtmlEncode(element.Name);
                    node.Value = element.ItemName;

                    // Every element becomes a node, branches included; a branch gets its children
                    // filled in before the node is added to the tree.
                    if (element.HasChildren)
                    {
                        BrowseChildNodes(server, node, element);
                    }

                    TreeView1.Nodes.Add(node);
                }

                TreeView1.ImageSet = TreeViewImageSet.Arrows;
                // The rebuilt tree starts fully collapsed, using the arrow image set.
                TreeView1.CollapseAll();
            }
            else
            {
                ShowErrorMessage("There are no OPC items available.");
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by browsing OPC Server! Internal error: {0}", ex.Message));
        }
    }

    /// <summary>
    /// Depth-first: each child is browsed and fully populated before it is attached to node. An
    /// exception in one branch shows the error but keeps the nodes already added, and the caller
    /// goes on with the siblings; the return value is always true.
    /// </summary>
    protected bool BrowseChildNodes(Opc.Da.Server server, TreeNode node, Opc.Da.BrowseElement parent)
    {
        try
        {
            Opc.Da.BrowsePosition position = null;
            
            // The child browse is addressed by the parent's item path and item name.
            Opc.ItemIdentifier itemId = new Opc.ItemIdentifier(parent.ItemPath, parent.ItemName);
            
            Opc.Da.BrowseElement[] elements = server.Browse(
                itemId,
                m_filters,
                out position);

            if (elements != null)
            {
                TreeNode childNode;

                foreach (Opc.Da.BrowseElement element in elements)
                {
                    childNode = new TreeNode();
                    childNode.Text = Server.HtmlEncode(element.Name);
                    childNode.Value = element.ItemName;
                    if (element.HasChildren)
                    {
                        BrowseChildNodes(server, childNode, element);
                    }
                    node.ChildNodes.Add(childNode);
                }
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by browsing OPC Server! Internal error: {0}", ex.Message));
        }
        return true;
    }

    protected void TreeView1_SelectedNodeChanged(object sender, EventArgs e)
    {
        try
        {
            TreeNode selectedNode = ((TreeView)sender).SelectedNode;
            // The node's Value is the item name stored at browse time. The read uses an empty item
            // path, so the item is addressed by its name alone.
            String itemName = selectedNode.Value;

            OpcDbGateway.GatewayOPCServer server = (OpcDbGateway.GatewayOPCServer)Application["opc_server"];
            // The returned status is not used; if this call throws, the read is skipped and the
            // read error is shown.
            server.GetStatus();
            
            Opc.Da.Item item = new Opc.Da.Item();
            item.ItemName = itemName;
            item.ItemPath = String.Empty;
            Opc.Da.Item[] items = new Opc.Da.Item[1] { item };
            Opc.Da.ItemValueResult[] results = server.Read(items);

            // A null result or a null value clears and locks the boxes and hides the write button.
            if (results.Length > 0)
            {
                if (results.Length == 0 || results[0] == null || results[0].Value == null)
                {
                    foreach (Control control in Panel1.Controls)
                    {
                        if (control.GetType().Name == "TextBox")
                        {
                            ((TextBox)control).Text = String.Empty;
                            ((TextBox)control).Enabled = false;
                        }
                    }
                    Button1.Visible = false;
                }
                else
                {
                    // Enable the inner controls
                    foreach (Control control in Panel1.Controls)
                    {
                        if (control.GetType().Name == "TextBox")
                        {
                            ((TextBox)control).Text = String.Empty;
                            ((TextBox)control).Enabled = true;
                        }
                    }

                    // The boxes were cleared just before, so fields from the previously selected
                    // item do not survive if a later step fails. Quality shows the raw quality
                    // bits, and the timestamp only its date part.
                    item_name.Text    = results[0].ItemName;
                    item_path.Text    = results[0].ItemPath;
                    quality.Text      = results[0].Quality.QualityBits.ToString();
                    timestamp.Text    = results[0].Timestamp.ToShortDateString();
                    item_value.Text   = results[0].Value.ToString();
                    // The runtime type name of the value, such as System.Int32 for an Int32, stays
                    // as the data type when no properties come back; Button1_Click switches on
                    // this text.
                    data_type.Text    = results[0].Value.GetType().ToString();

                    // Requests the data type and the access rights of the item just read, in that
                    // order and with values, so properties[0][0] is the data type and
                    // properties[0][1] the access rights.
                    Opc.Da.ItemPropertyCollection[] properties = server.GetProperties(results, 
                        new Opc.Da.PropertyID[] { Opc.Da.Property.DATATYPE, Opc.Da.Property.ACCESSRIGHTS }, 
                        true);
                    if (properties.Length > 0)
                    {
                        data_type.Text       = properties[0][0].Value.ToString();
                        access_right.Text    = properties[0][1].Value.ToString();

                        // Only the exact text "readable" makes the value box read-only and hides
                        // the write button; any other access text leaves the box editable and the
                        // button visible.
                        if (access_right.Text == "readable")
                        {
                            item_value.ReadOnly = true;                
                            Button1.Visible    = false;
                        }
                        else 
                        {
                            item_value.ReadOnly = false;                
                            Button1.Visible    = true;
                        }
                    }
                }
            }

        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by reading OPC item!. Internal error: {0}", ex.Message));
        }
    }

    /// <summary>
    /// Writes the edited value under the item name and path shown in the text boxes. It relies on
    /// TreeView1_SelectedNodeChanged having filled those boxes on an earlier request.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            OpcDbGateway.GatewayOPCServer server = (OpcDbGateway.GatewayOPCServer)Application["opc_server"];
            
            Opc.Da.ItemValue itemValue = new Opc.Da.ItemValue();

            itemValue.ItemName = item_name.Text;
            itemValue.ItemPath = item_path.Text;

            String writeValue = item_value.Text;
            //Get the data type of the item's value
            switch (data_type.Text)
            {
                // Conversions use the current culture. With System.Int32 the text "42" writes the
                // integer 42, "4.2" throws a FormatException, and "300" for System.Byte throws an
                // OverflowException; both exceptions end in the write error message.
                case "System.Double":
                    itemValue.Value = Convert.ToDouble(writeValue);
                    break;
                case "System.Int64":
                    itemValue.Value = Convert.ToInt64(writeValue);
                    break;
                case "System.UInt64":
                    itemValue.Value = Convert.ToUInt64(writeValue);
                    break;
                case "System.Int32":
                    itemValue.Value = Convert.ToInt32(writeValue);
                    break;
                case "System.UInt32":
                    itemValue.Value = Convert.ToUInt32(writeValue);
                    break;
                case "System.Int16":
                    itemValue.Value = Convert.ToInt16(writeValue);
                    break;
                case "System.UInt16":
                    itemValue.Value = Convert.ToUInt16(writeValue);
                    break;
                case "System.Byte":
                    itemValue.Value = Convert.ToByte(writeValue);
                    break;
                case "System.SByte":
                    itemValue.Value = Convert.ToSByte(writeValue);
                    break;
                case "System.Boolean":
                    // Boolean accepts only "True" or "False" in any letter case, so "1" fails.
                    itemValue.Value = Convert.ToBoolean(writeValue);
                    break;
                case "System.Char":
                    // Char needs text of exactly one character.
                    itemValue.Value = Convert.ToChar(writeValue);
                    break;
                case "System.DateTime":
                    itemValue.Value = Convert.ToDateTime(writeValue);
                    break;
                case "System.Decimal":
                    itemValue.Value = Convert.ToDecimal(writeValue);
                    break;
                case "System.Single":
                    itemValue.Value = Convert.ToSingle(writeValue);
                    break;
                case "System.String":
                    itemValue.Value = Convert.ToString(writeValue);
                    break;
                // Any type name not listed here writes the text unchanged as a string.
                default:
                    itemValue.Value = Convert.ToString(writeValue);
                    break;
            }
            
            // The result of Write is not examined, so only exceptions reach the error message.
            Opc.Da.ItemValue [] array = new Opc.Da.ItemValue [1];
            array[0] = itemValue;
            // Write the data to the OPC server
            server.Write(array);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(String.Format("Error by writting the new value for OPC item!. Internal error: {0}", ex.Message));
        }
    }
}
