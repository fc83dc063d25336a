/// <summary>
/// A keyed, typed incident whose status is read and set as a string.
/// </summary>
public interface MAUIIncident {
	string IncidentKey { get; }
	ETypeIncident IncidentType { get; }
	string CurrentStatus { get; }
	void SetCurrentStatus(string _strStatus);
}
