// Stand-in for the OPC DA client API and for the OPC server behind it, which no package registry
// serves. It holds only the members that the site calls. The server is one XML file, the soft
// PLC's address space (stubs/opc_server.xml): every call reads it afresh and Write stores back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Opc
{
    public class ItemIdentifier
    {
        public ItemIdentifier()
        {
        }

        public ItemIdentifier(String itemPath, String itemName)
        {
            ItemPath = itemPath;
            ItemName = itemName;
        }

        public String ItemName { get; set; }
        public String ItemPath { get; set; }
    }

    public struct ResultID
    {
        private Boolean m_failed;

        internal ResultID(Boolean failed)
        {
            m_failed = failed;
        }

        public Boolean Failed()
        {
            return m_failed;
        }
    }
}

namespace Opc.Da
{
    public class Item : Opc.ItemIdentifier
    {
    }

    public class ItemValue : Opc.ItemIdentifier
    {
        public Object Value { get; set; }
        public Quality Quality { get; set; }
    }

    public class ItemValueResult : ItemValue
    {
        public Opc.ResultID ResultID { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public enum QualityBits
    {
        Bad = 0x00,
        Uncertain = 0x40,
        Good = 0xC0
    }

    public struct Quality
    {
        public static readonly Quality Good = new Quality(QualityBits.Good);

        private QualityBits m_bits;

        internal Quality(QualityBits bits)
        {
            m_bits = bits;
        }

        public QualityBits QualityBits
        {
            get { return m_bits; }
        }

        public static Boolean operator ==(Quality a, Quality b)
        {
            return a.m_bits == b.m_bits;
        }

        public static Boolean operator !=(Quality a, Quality b)
        {
            return a.m_bits != b.m_bits;
        }

        public override Boolean Equals(Object other)
        {
            return other is Quality && (Quality)other == this;
        }

        public override Int32 GetHashCode()
        {
            return (Int32)m_bits;
        }

        public override String ToString()
        {
            return m_bits.ToString();
        }
    }

    public class BrowseFilters
    {
    }

    public class BrowsePosition
    {
    }

    public class BrowseElement
    {
        public String Name { get; set; }
        public String ItemName { get; set; }
        public String ItemPath { get; set; }
        public Boolean HasChildren { get; set; }
        public Boolean IsItem { get; set; }
    }

    public class PropertyID
    {
    }

    public static class Property
    {
        public static readonly PropertyID DATATYPE = new PropertyID();
        public static readonly PropertyID ACCESSRIGHTS = new PropertyID();
    }

    public class ItemProperty
    {
        public Object Value { get; set; }
    }

    public class ItemPropertyCollection : List<ItemProperty>
    {
    }

    public class Server
    {
        private String m_url;
        private String m_file;

        // The URL names the address space file; a relative one is taken from the site root.
        public Server(String url)
        {
            m_url = url;
        }

        public String Name
        {
            get { return m_url; }
        }

        // A file that does not exist does not connect.
        public void Connect()
        {
            String file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_url);
            m_file = File.Exists(file) ? file : null;
        }

        // Whether the server is connected and still there.
        public Boolean GetStatus()
        {
            return m_file != null && File.Exists(m_file);
        }

        // The branches and items just below the given item name (null: the top level);
        // null when there are none.
        public BrowseElement[] Browse(Opc.ItemIdentifier itemId, BrowseFilters filters, out BrowsePosition position)
        {
            // The filters are ignored and the position is always null, so every element below the
            // name comes back in one call; the OPC DA client API applies the filters and can
            // return a position to continue from.
            position = null;
            String prefix = itemId == null ? String.Empty : itemId.ItemName + ".";
            List<String> names = Load().Root.Elements("item").Select(e => (String)e.Attribute("name")).ToList();
            List<BrowseElement> elements = new List<BrowseElement>();
            foreach (String name in names.Where(n => n.StartsWith(prefix)))
            {
                String elementName = name.Substring(prefix.Length).Split('.')[0];
                String itemName = prefix + elementName;
                if (elements.Any(e => e.ItemName == itemName))
                {
                    continue;
                }
                elements.Add(new BrowseElement
                {
                    Name = elementName,
                    ItemName = itemName,
                    ItemPath = String.Empty,
                    HasChildren = names.Any(n => n.StartsWith(itemName + ".")),
                    IsItem = names.Contains(itemName)
                });
            }
            return elements.Count > 0 ? elements.ToArray() : null;
        }

        // One result per item; an unknown name gives a failed result with no value.
        public ItemValueResult[] Read(Item[] items)
        {
            XDocument document = Load();
            DateTime timestamp = File.GetLastWriteTime(m_file);
            return items.Select(item =>
            {
                XElement element = Find(document, item.ItemName);
                ItemValueResult result = new ItemValueResult { ItemName = item.ItemName, ItemPath = item.ItemPath, Timestamp = timestamp };
                if (element == null)
                {
                    result.ResultID = new Opc.ResultID(true);
                    return result;
                }
                result.Value = Convert.ChangeType(element.Value, Type.GetType((String)element.Attribute("type")), CultureInfo.InvariantCulture);
                result.Quality = new Quality((QualityBits)Enum.Parse(typeof(QualityBits), (String)element.Attribute("quality")));
                return result;
            }).ToArray();
        }

        /// <summary>
        /// No results come back and unknown names are skipped silently, whereas the client API's
        /// Write returns one result per value.
        /// </summary>
        public void Write(ItemValue[] values)
        {
            XDocument document = Load();
            foreach (ItemValue value in values)
            {
                XElement element = Find(document, value.ItemName);
                if (element != null)
                {
                    element.Value = Convert.ToString(value.Value, CultureInfo.InvariantCulture);
                }
            }
            document.Save(m_file);
        }

        // DATATYPE is the item's System.Type; ACCESSRIGHTS is "readable" or "readWritable".
        public ItemPropertyCollection[] GetProperties(Opc.ItemIdentifier[] itemIds, PropertyID[] propertyIDs, Boolean returnValues)
        {
            // returnValues is ignored and each property always carries its value; in the OPC DA
            // client API, false leaves the values out.
            XDocument document = Load();
            return itemIds.Select(itemId =>
            {
                XElement element = Find(document, itemId.ItemName);
                ItemPropertyCollection properties = new ItemPropertyCollection();
                foreach (PropertyID id in propertyIDs)
                {
                    properties.Add(new ItemProperty
                    {
                        Value = id == Property.DATATYPE ? (Object)Type.GetType((String)element.Attribute("type")) : (String)element.Attribute("access")
                    });
                }
                return properties;
            }).ToArray();
        }

        private XDocument Load()
        {
            return XDocument.Load(m_file);
        }

        private static XElement Find(XDocument document, String itemName)
        {
            return document.Root.Elements("item").FirstOrDefault(e => (String)e.Attribute("name") == itemName);
        }
    }
}
