-- The ChatRoomEvents migration, for a database left at ChatRooms; a database that
-- InitialCreateScript made already holds it and has it recorded.
DO $$BEGIN
IF NOT EXISTS (SELECT 1 FROM "helpdesk"."__MigrationHistory" WHERE "MigrationId" = '201602171331045_ChatRoomEvents') THEN
    CREATE TABLE "helpdesk"."MessageEventUsers" ("MessageEvent_Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "User_Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.MessageEventUsers" PRIMARY KEY ("MessageEvent_Id", "User_Id"));
    CREATE INDEX "MessageEventUsers_IX_MessageEvent_Id" ON "helpdesk"."MessageEventUsers" ("MessageEvent_Id");
    CREATE INDEX "MessageEventUsers_IX_User_Id" ON "helpdesk"."MessageEventUsers" ("User_Id");
    ALTER TABLE "helpdesk"."RoomEvents" ADD "CreationDate" timestamp NOT NULL DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
    ALTER TABLE "helpdesk"."RoomEvents" ADD "Title" text;
    ALTER TABLE "helpdesk"."RoomEvents" DROP COLUMN "Type";
    ALTER TABLE "helpdesk"."MessageEventUsers" ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.RoomEvents_MessageEvent_" FOREIGN KEY ("MessageEvent_Id") REFERENCES "helpdesk"."RoomEvents" ("Id") ON DELETE CASCADE;
    ALTER TABLE "helpdesk"."MessageEventUsers" ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
END IF;
END$$;
INSERT INTO "helpdesk"."__MigrationHistory" ("MigrationId", "ContextKey", "Model", "ProductVersion")
SELECT '201602171331045_ChatRoomEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'
WHERE NOT EXISTS (SELECT 1 FROM "helpdesk"."__MigrationHistory" WHERE "MigrationId" = '201602171331045_ChatRoomEvents');
