/// <summary>
/// Fills a caller-provided SectionBlueprintInstance with the next section blueprint instead of
/// returning one.
/// </summary>
public interface ISectionBlueprintSupplier
{
    void NextSectionBlueprint(SectionBlueprintInstance sectionBlueprintInstance);
}
