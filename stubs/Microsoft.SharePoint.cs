// Stand-in for the SharePoint server, which cannot run here: webs, lists, items and permissions held in memory.
using System;
using System.Collections.Generic;

namespace Microsoft.SharePoint;

public class SPItemEventReceiver
{
    public virtual void ItemAdded(SPItemEventProperties properties) { }
}

public class SPItemEventProperties
{
    public Guid SiteId, ListId;
    public string RelativeWebUrl;
    public int ListItemId;
}

public class SPSite : IDisposable
{
    public SPSite(Guid id) { }
    public SPWeb OpenWeb(string url) => SPWeb.Webs[url];
    public void Dispose() { }
}

public class SPWeb : IDisposable
{
    public static Dictionary<string, SPWeb> Webs = new();
    public Dictionary<Guid, SPList> Lists = new();
    public Dictionary<string, string> RoleDefinitions = new() { ["Read"] = "Read", ["Contribute"] = "Contribute" };
    public void Dispose() { }
}

public class SPList
{
    public Dictionary<int, SPListItem> Items = new();
    public SPListItem GetItemById(int id) => Items[id];
}

public class SPListItem
{
    public SPWeb Web;
    public Dictionary<string, object> Fields = new();
    public List<SPRoleAssignment> RoleAssignments = new();
    public object this[string field] { get => Fields[field]; set => Fields[field] = value; }
    /// <summary>
    /// Does nothing here, whereas SharePoint gives the item unique permissions and copies the
    /// inherited assignments when the argument is true.
    /// </summary>
    public void BreakRoleInheritance(bool copyRoleAssignments) { }
    /// <summary>
    /// Saves nothing here, unlike SharePoint, which commits the item's changes.
    /// </summary>
    public void Update() { }
}

public class SPFieldUserValue
{
    public SPUser User;
    public SPFieldUserValue(SPWeb web, string value) => User = new() { LoginName = value.Split(";#")[1] };
}

public class SPUser
{
    public string LoginName, Email, Name;
}

public class SPRoleAssignment
{
    public string LoginName;
    public SPRoleDefinitionBindingCollection RoleDefinitionBindings = new();
    public SPRoleAssignment(string loginName, string email, string name, string notes) => LoginName = loginName;
    public void Update() { }
}

public class SPRoleDefinitionBindingCollection : List<string>
{
    public void RemoveAll() => Clear();
}
