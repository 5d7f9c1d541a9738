-- The least the start needs: one church on plan FREE and the link of the sign-in user "admin" to it.
INSERT INTO dbo."Iglesias" ("Nombre", "MunicipioId", "Pais", "Plan", "FechaRegistro") VALUES ('Iglesia Central', '1', 'Colombia', 'FREE', now());
INSERT INTO dbo."UsuariosIglesias" ("UsuarioId", "IglesiaId") SELECT 'admin', "IglesiaId" FROM dbo."Iglesias" WHERE "Nombre" = 'Iglesia Central';
