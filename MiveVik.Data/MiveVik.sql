-- The MiveVik database: the tables that MiveVik.Data maps and its three routines, in the form
-- that the SQL Server stand-in (stubs/SqlServer) runs: batches split on GO, column types as
-- SQL Server names them, identity keys as INTEGER PRIMARY KEY, routine bodies in SQLite's SQL.
CREATE SCHEMA [Account]
GO
CREATE SCHEMA [Avatar]
GO
CREATE SCHEMA [Site]
GO
CREATE SCHEMA [Store]
GO
CREATE SCHEMA [System]
GO
CREATE TABLE [System].[Account] (
  [ID] INTEGER PRIMARY KEY,
  [Username] varchar(100),
  [Password] varchar(500),
  [DeviceIdentifier] varchar(200) NOT NULL,
  [PrivateKey] uniqueidentifier NOT NULL DEFAULT (randomblob(16)),
  [Coins] int NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  [LastLoginDate] datetime)
GO
CREATE TABLE [System].[AccountToRole] (
  [AccountID] bigint NOT NULL,
  [RoleID] int NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY ([AccountID], [RoleID]))
GO
CREATE TABLE [System].[Role] (
  [ID] INTEGER PRIMARY KEY)
GO
CREATE TABLE [System].[LogType] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(50) NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [System].[Log] (
  [ID] INTEGER PRIMARY KEY,
  [LogTypeID] int NOT NULL,
  [AccountID] bigint,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
-- RequiredExperience: the experience from which an avatar holds the rank.
CREATE TABLE [System].[Rank] (
  [ID] INTEGER PRIMARY KEY,
  [RequiredExperience] int NOT NULL DEFAULT 0)
GO
-- BaseValue: the value every avatar has of the attribute before its gear adds to it.
CREATE TABLE [System].[Attribute] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(50) NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  [BaseValue] int NOT NULL DEFAULT 0)
GO
-- Name: First or Last, the part of a character name that the bank's names of this type make.
CREATE TABLE [System].[NameType] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(50))
GO
-- A GenderID of NULL makes a name fit either gender.
CREATE TABLE [System].[NameBank] (
  [ID] INTEGER PRIMARY KEY,
  [GenderID] int,
  [NameTypeID] int,
  [Name] nvarchar(50))
GO
CREATE TABLE [Site].[Gender] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(10) NOT NULL)
GO
CREATE TABLE [Site].[MailingList] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(100) NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedData] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Site].[MailingListSubscriber] (
  [ID] INTEGER PRIMARY KEY,
  [EmailAddress] nvarchar(200) NOT NULL,
  [FirstName] varchar(50),
  [LastName] varchar(50),
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Site].[MailingListSubscriberToMailingList] (
  [MailingListID] int NOT NULL,
  [MailingListSubscriberID] int NOT NULL,
  [IPAddress] varchar(20) NOT NULL,
  [ReceiveUpdates] bit,
  [ModifiedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY ([MailingListID], [MailingListSubscriberID]))
GO
CREATE TABLE [Account].[Email] (
  [ID] INTEGER PRIMARY KEY,
  [AccountID] bigint NOT NULL,
  [IsPrimary] bit NOT NULL,
  [VerificationKey] uniqueidentifier NOT NULL DEFAULT (randomblob(16)),
  [IsVerified] bit NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Account].[Locker] (
  [ID] INTEGER PRIMARY KEY,
  [AccountID] bigint NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Account].[Avatar] (
  [ID] INTEGER PRIMARY KEY,
  [AccountID] bigint NOT NULL,
  [GenderID] int NOT NULL,
  [RankID] int NOT NULL,
  [SkinTextureIdentifier] nvarchar(50) NOT NULL,
  [HairStyleID] int NOT NULL,
  [LastLoginDate] datetime,
  [PantStyleColorID] int NOT NULL,
  [Name] nvarchar(50) NOT NULL,
  [Experience] int NOT NULL,
  [ZazaDollars] int NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  [HairStyleColorID] int NOT NULL,
  [FacialStructureID] int NOT NULL,
  [FacialStructureColorID] int NOT NULL,
  [ChestStyleID] int NOT NULL,
  [ChestStyleColorID] int NOT NULL,
  [PantStyleID] int NOT NULL)
GO
CREATE TABLE [Avatar].[ChestStyle] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(50) NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Avatar].[FacialStructure] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(50) NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Avatar].[HairStyle] (
  [ID] INTEGER PRIMARY KEY,
  [Name] nvarchar(50) NOT NULL,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Avatar].[PantStyle] (
  [ID] INTEGER PRIMARY KEY)
GO
CREATE TABLE [Avatar].[ItemToLocker] (
  [LockerID] bigint NOT NULL,
  [ItemID] bigint NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY ([LockerID], [ItemID]))
GO
CREATE TABLE [Avatar].[Gear] (
  [LockerID] bigint NOT NULL,
  [ItemID] bigint NOT NULL,
  [AvatarID] bigint NOT NULL,
  PRIMARY KEY ([LockerID], [ItemID], [AvatarID]))
GO
CREATE TABLE [Store].[Item] (
  [ID] INTEGER PRIMARY KEY,
  [GenderID] int,
  [ItemTypeID] int NOT NULL,
  [MinimumRankID] int NOT NULL,
  [AssetIdentifier] nvarchar(50),
  [AssetTextureIdentifier] nvarchar(50),
  [Name] nvarchar(100) NOT NULL,
  [CoinCost] int,
  [SpaceGemCost] int,
  [IsEnabled] bit NOT NULL,
  [CreatedDate] datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE [Store].[ItemType] (
  [ID] INTEGER PRIMARY KEY)
GO
CREATE TABLE [Store].[ItemTypeCategory] (
  [ID] INTEGER PRIMARY KEY)
GO
-- Value: what the item adds to the attribute of the avatar that wears it.
CREATE TABLE [Store].[AttributeToItem] (
  [ItemID] bigint NOT NULL,
  [AttributeID] int NOT NULL,
  [Value] int NOT NULL DEFAULT 0,
  PRIMARY KEY ([ItemID], [AttributeID]))
GO
-- @Count random names "First Last" for the gender named @Gender, from the name bank.
CREATE PROCEDURE [System].[GenerateRandomCharacterNames] @Gender varchar(6), @Count int AS
WITH RECURSIVE [Counter]([N]) AS (SELECT 1 WHERE @Count > 0 UNION ALL SELECT [N] + 1 FROM [Counter] WHERE [N] < @Count)
SELECT [First] || ' ' || [Last] AS [Name] FROM (SELECT
  (SELECT b.[Name] FROM [System].[NameBank] AS b JOIN [System].[NameType] AS t ON t.[ID] = b.[NameTypeID] LEFT JOIN [Site].[Gender] AS g ON g.[ID] = b.[GenderID]
   WHERE t.[Name] = 'First' AND (b.[GenderID] IS NULL OR g.[Name] = @Gender) AND [N] > 0 ORDER BY random() LIMIT 1) AS [First],
  (SELECT b.[Name] FROM [System].[NameBank] AS b JOIN [System].[NameType] AS t ON t.[ID] = b.[NameTypeID] LEFT JOIN [Site].[Gender] AS g ON g.[ID] = b.[GenderID]
   WHERE t.[Name] = 'Last' AND (b.[GenderID] IS NULL OR g.[Name] = @Gender) AND [N] > 0 ORDER BY random() LIMIT 1) AS [Last]
  FROM [Counter])
WHERE [First] IS NOT NULL AND [Last] IS NOT NULL
GO
-- The rank with the highest RequiredExperience that @Experience reaches.
CREATE FUNCTION [dbo].[GetCurrentRank](@Experience int) RETURNS int AS
RETURN (SELECT [ID] FROM [System].[Rank] WHERE [RequiredExperience] <= @Experience ORDER BY [RequiredExperience] DESC LIMIT 1)
GO
-- Each enabled attribute of the avatar: its base value, what its gear adds, or both.
CREATE PROCEDURE [Avatar].[ListAvatarAttributes] @AvatarID bigint, @IncludeBaseAttributes bit, @IncludeGearAttributes bit AS
SELECT a.[ID] AS [AttributeID], a.[Name],
  (CASE WHEN @IncludeBaseAttributes = 1 THEN a.[BaseValue] ELSE 0 END)
  + (CASE WHEN @IncludeGearAttributes = 1 THEN (SELECT IFNULL(SUM(i.[Value]), 0) FROM [Avatar].[Gear] AS g
     JOIN [Store].[AttributeToItem] AS i ON i.[ItemID] = g.[ItemID] WHERE g.[AvatarID] = @AvatarID AND i.[AttributeID] = a.[ID]) ELSE 0 END) AS [Value]
FROM [System].[Attribute] AS a
WHERE a.[IsEnabled] = 1 AND EXISTS (SELECT 1 FROM [Account].[Avatar] WHERE [ID] = @AvatarID)
ORDER BY a.[ID]
GO
