// Element type of CSVReading's weapon property lists; it carries no fields.
[System.Serializable]
public class HeliPropertiesCSV
{
}
