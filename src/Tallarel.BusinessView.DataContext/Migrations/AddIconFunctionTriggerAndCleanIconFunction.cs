namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddIconFunctionTriggerAndCleanIconFunction : DbMigration, IMigrationMetadata
    {
        internal static readonly string AddIconFunction = @"
        CREATE OR REPLACE FUNCTION public.func_trig_icons_synchronize_to_bv()
        RETURNS trigger AS
        $BODY$
	        BEGIN
	        IF NEW.iconhash is not null THEN 
		        IF TG_OP='INSERT' THEN 
			        INSERT INTO businessview.""ApplicationIcons""(
				        ""IconHash"",
				        ""ContentType"",
				        ""Content""
			        )
			        VALUES (
				        NEW.iconhash,
				        NEW.iconcontenttype,
				        NEW.icon
			        );
			        
		        END IF;
		        IF (TG_OP='UPDATE') THEN
			        UPDATE businessview.""ApplicationIcons""
			        SET 
				        ""ContentType"" = NEW.iconcontenttype,
				        ""Content"" = NEW.icon
			        WHERE 
				        ""IconHash"" = NEW.iconhash;
		        END IF;
	        END IF;
	        RETURN NEW;
	        END;
        $BODY$
        LANGUAGE plpgsql VOLATILE
        COST 100;";

        internal static readonly string AppIconCleanFunction = @"
        CREATE OR REPLACE FUNCTION businessview.CleanUpApplicationIcons()
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
            counterOfDeleted INT;
        BEGIN
            TRUNCATE businessview.""ApplicationIcons"" RESTART IDENTITY;
            GET DIAGNOSTICS counterOfDeleted = ROW_COUNT;
            RETURN counterOfDeleted;
        END
        $$";

        internal static readonly string AddIconTrigger = @"
        DROP TRIGGER IF EXISTS trig_icons_synchronize_to_bv ON public.icons CASCADE;
        CREATE TRIGGER trig_icons_synchronize_to_bv
          BEFORE INSERT OR UPDATE
          ON public.icons
          FOR EACH ROW
          EXECUTE PROCEDURE public.func_trig_icons_synchronize_to_bv();
        ALTER TABLE public.icons DISABLE TRIGGER trig_icons_synchronize_to_bv;";

        internal static readonly string DisableIconTrigger = @"
        DROP TRIGGER IF EXISTS trig_icons_synchronize_to_bv ON public.icons CASCADE;";
        
        public override void Up()
        {
            this.Sql(AddIconFunction);  
            this.Sql(AppIconCleanFunction);
            this.Sql(AddIconTrigger);  
        }

        public override void Down()
        {
            this.Sql(DisableIconTrigger);  
        }

        string IMigrationMetadata.Id
        {
            get { return "201907040835073_AddIconFunctionTriggerAndCleanIconFunction"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddIconFunctionTriggerAndCleanIconFunction));
    }
}
