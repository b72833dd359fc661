namespace Telmelia.Lk.Api.Service.DC
{
    //
    // Summary:
    //     Типы проекта
    public enum ProjectType : int
    {
        //
        // Summary:
        //     Обычный проект
        Project = 0,

        //
        // Summary:
        //     Проект производственного участка
        FabricationUnit = 1,

        //
        // Summary:
        //     Наряд реселлера
        ResellerOrder = 2,

        //
        // Summary:
        //     Root of the project directories
        Root = 3
    }
}
