// Stand-in for the JSONObject plug-in: the part the save code calls, reading and writing JSON
// through System.Text.Json.
using System.Text.Json.Nodes;

public class JSONObject
{
	public enum Type { OBJECT }

	private readonly JsonNode m_Node;

	public JSONObject(Type type) { m_Node = new JsonObject(); }

	public JSONObject(string json, int maxDepth, bool storeExcessLevels, bool strict) { m_Node = JsonNode.Parse(json); }

	private JSONObject(JsonNode node) { m_Node = node; }

	public float n { get { return m_Node.GetValue<float>(); } }

	public bool b { get { return m_Node.GetValue<bool>(); } }

	public void AddField(string name, int value) { m_Node[name] = value; }

	public void AddField(string name, bool value) { m_Node[name] = value; }

	// Null when the field is missing.
	public JSONObject GetField(string name)
	{
		JsonNode node = m_Node[name];
		return node == null ? null : new JSONObject(node);
	}

	public override string ToString() { return m_Node.ToJsonString(); }
}
